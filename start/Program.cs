// The start's console: runs frames and reads the host's typed lines (click PATH, type PATH TEXT, touch X Y [X Y …], drag X1 Y1 X2 Y2, gui TEXT, wait SECONDS, show, quit).
using System;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Start
{
    /// <summary>
    /// Reads one command per line from standard input, hands it to the Boot helpers, and advances
    /// the player loop after each command.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // The saves folder comes from "--saves DIR" only when those are the first two
            // arguments; otherwise it is ".saves" beside the data folder, and any other arguments
            // are ignored.
            var saves = args.Length > 1 && args[0] == "--saves" ? args[1] : Path.Combine(Application.dataPath, "..", ".saves");
            Boot.Run(Path.GetFullPath(saves));
            bool quit = false;
            // Lets a quit requested from game code end the loop before the next line is read.
            Application.quitting += () => quit = true;
            PlayerLoop.Run(1f);
            Console.WriteLine("ready: click PATH | type PATH TEXT | touch X Y [X Y …] | drag X1 Y1 X2 Y2 | gui TEXT | wait SECONDS | show | quit");
            string line;
            while (!quit && (line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0) continue;
                // Only the first space splits, so the rest keeps its spaces: "type A/B my name"
                // gives path "A/B" and text "my name", which means a typed path cannot contain a
                // space.
                var parts = line.Split(new[] { ' ' }, 2);
                var rest = parts.Length > 1 ? parts[1].Trim() : "";
                switch (parts[0])
                {
                    case "quit": return 0;
                    case "show": Boot.Show(Console.Out); break;
                    case "click": Boot.Click(rest); break;
                    case "type":
                        var typed = rest.Split(new[] { ' ' }, 2);
                        Boot.Type(typed[0], typed.Length > 1 ? typed[1] : "");
                        break;
                    case "touch":
                        var xy = Numbers(rest);
                        // Numbers are taken in pairs and a trailing odd one is dropped: "touch 10
                        // 20 30" touches only (10, 20).
                        Boot.Touch(Enumerable.Range(0, xy.Length / 2).Select(i => new Vector2(xy[2 * i], xy[2 * i + 1])).ToArray());
                        break;
                    case "drag":
                        var d = Numbers(rest);
                        if (d.Length == 4) Boot.Drag(new Vector2(d[0], d[1]), new Vector2(d[2], d[3]));
                        else Console.WriteLine("drag X1 Y1 X2 Y2");
                        break;
                    case "gui": GUI.Tap(rest); break;
                    case "wait":
                        // The invariant culture makes "0.5" parse the same under every locale;
                        // empty or unparsable text waits 1.
                        PlayerLoop.Run(float.TryParse(rest, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var s) ? s : 1f);
                        break;
                    default: Console.WriteLine("unknown: " + line); break;
                }
                // Every line, even an unknown one, gets one more frame before the next line is
                // read.
                PlayerLoop.Frame();
            }
            return 0;
        }

        static float[] Numbers(string text)
        {
            var words = text.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            var values = new float[words.Length];
            for (int i = 0; i < words.Length; i++)
                if (!float.TryParse(words[i], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out values[i])) return new float[0];
            return values;
        }
    }
}
