// Console for the phone stand-in:
//   dotnet run --project stubs/Device -- [--setting Key=Value]...
// prints the current screen, then reads commands (tap N, type N text, back, quit; end of input quits)
// and prints the screen after each. Prompts (confirms, action sheets, sign-in) take the next line.
using System;
using System.Collections.Generic;

namespace DeviceStandIn
{
    static class Program
    {
        static int Main(string[] args)
        {
            var settings = new Dictionary<string, string>();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                var pair = args[i + 1].Split('=', 2);
                if (args[i] != "--setting" || pair.Length != 2)
                {
                    Console.Error.WriteLine("usage: Device [--setting Key=Value]...");
                    return 2;
                }
                settings[pair[0]] = pair[1];
            }
            bool echo = Console.IsInputRedirected;
            using var phone = Phone.Start(settings, () =>
            {
                var answer = Console.ReadLine();
                if (echo) Console.WriteLine("> " + answer);
                return answer;
            }, Console.WriteLine);
            Console.WriteLine(phone.Screen());
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (echo) Console.WriteLine("> " + line);
                var words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                    continue;
                if (words[0] == "quit")
                    break;
                try
                {
                    if (words[0] == "tap" && words.Length == 2)
                        phone.Tap(int.Parse(words[1]));
                    else if (words[0] == "type" && words.Length >= 2)
                        phone.Type(int.Parse(words[1]), words.Length == 3 ? words[2] : "");
                    else if (words[0] == "back" && words.Length == 1)
                        phone.Back();
                    else
                    {
                        Console.WriteLine("commands: tap N | type N text | back | quit");
                        continue;
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine("[error] " + (e.InnerException ?? e).Message);
                }
                Console.WriteLine(phone.Screen());
                if (phone.IsClosed)
                    break;
            }
            return 0;
        }
    }
}
