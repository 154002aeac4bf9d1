using System;

namespace InstLife
{
    /// <summary>
    /// The start: builds the scene "InstLife", then reads typed commands from stdin until quit or
    /// the end of input.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            GameConsole console = new GameConsole();
            console.Start();
            string line;
            while ((line = Console.ReadLine()) != null && console.Execute(line))
            {
            }
        }
    }
}
