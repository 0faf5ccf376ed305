// An outside caller of SELLEVIK.Chopin.Core: makes a hero from the arguments, packs it with
// CpInazumaMsgPack to FILE and to a stream, unpacks both and prints what came back.
// Without NAME and LEVEL, FILE is only unpacked (a missing FILE answers null, damaged data throws).
using System;
using System.IO;
using SELLEVIK.Chopin.Core;

namespace ChopinExample
{
    public class Hero
    {
        [CpSerializeField(0, "name")] public string Name;
        [CpSerializeField(1, "level")] public int Level;

        public override string ToString() { return string.Format("name={0} level={1}", Name, Level); }
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 1 && args.Length != 3)
            {
                Console.WriteLine("usage: Example FILE [NAME LEVEL]");
                return 2;
            }
            string file = args[0];
            if (args.Length == 3)
            {
                var hero = new Hero { Name = args[1], Level = int.Parse(args[2]) };
                CpInazumaMsgPack.Pack(hero, file);
                var stream = new MemoryStream();
                CpInazumaMsgPack.Pack(hero, stream);
                Console.WriteLine("packed: " + BitConverter.ToString(stream.ToArray()));
                stream.Position = 0;
                Console.WriteLine("from the stream: " + CpInazumaMsgPack.Unpack<Hero>(stream));
            }
            try
            {
                Hero back = CpInazumaMsgPack.Unpack<Hero>(file);
                Console.WriteLine("from " + file + ": " + (back == null ? "null" : back.ToString()));
                return back == null ? 1 : 0;
            }
            catch (IOException e)
            {
                Console.WriteLine("from " + file + ": refused: " + e.Message);
                return 1;
            }
        }
    }
}
