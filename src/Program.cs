using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ConsoleApp3
{
    class Program
    {
        static void Main(string[] args)
        {

            Remove_Hosts("dldir1v6.qq.com");
            Remove_Hosts("dldir1.qq.com");
            Console.WriteLine("处理成功");
        }

        public static void Remove_Hosts(string hosts_str)
        {
            var path = Environment.GetFolderPath(Environment.SpecialFolder.System) + @"\drivers\etc\hosts";

            // Throws if the hosts file is missing; clearing read-only lets the later write
            // succeed.
            var attributes = File.GetAttributes(path);
            if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
                File.SetAttributes(path, attributes & ~FileAttributes.ReadOnly);
            }

            string[] _read = File.ReadAllLines(path);
            List<string> _write = _read.ToList();
            // Substring match, so comment lines and longer names containing the text are dropped
            // too; "dldir1v6.qq.com" does not contain "dldir1.qq.com", hence two calls.
            // A line that maps other names too keeps them; only the matching names leave it.
            for (int i = 0; i < _write.Count; i++)
            {
                var kept = _write[i].Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Where(n => !n.Contains(hosts_str)).ToArray();
                if (_write[i].Contains(hosts_str) && kept.TakeWhile(n => !n.StartsWith("#")).Count() > 1)
                    _write[i] = string.Join(" ", kept);
            }
            _write.RemoveAll(x => x.Contains(hosts_str));
            // Rewrites the whole file on every call.
            File.WriteAllLines(path, _write.ToArray());
        }
    }
}
