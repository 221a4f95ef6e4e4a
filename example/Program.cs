using System;

namespace Example
{
    /// <summary>
    /// Does the terminal's part: loads the add-on, then unloads it on Enter or at the end of input.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            using (new Plugin.EntryPoint())
            {
                Console.WriteLine("Add-on loaded. Press Enter to unload it.");
                Console.ReadLine();
            }
        }
    }
}
