// Stand-in for the program's cloud server (see README): a small file store on 127.0.0.1 that
// web_hamsu.Form1 talks to. HEAD, GET, PUT and DELETE on /<path> check, read, store and remove
// the file <folder>/<path>. Tests call Start/Stop; from the command line:
//   mcs -out:cloud_server.exe stubs/cloud_server.cs && mono cloud_server.exe <folder> <port>
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace dravalio.schoolmaster.web_hamsu
{
    public static class cloud_server
    {
        private static HttpListener listener;

        public static void Start(string folder, int port)
        {
            HttpListener l = listener = new HttpListener();
            l.Prefixes.Add("http://127.0.0.1:" + port + "/");
            l.Start();
            new Thread(() => serve(l, Path.GetFullPath(folder))) { IsBackground = true }.Start();
        }

        public static void Stop()
        {
            listener.Close();
        }

        private static void serve(HttpListener l, string folder)
        {
            while (true)
            {
                HttpListenerContext c;
                try
                {
                    c = l.GetContext();
                }
                catch
                {
                    return;
                }
                string f = Path.Combine(folder, c.Request.Url.AbsolutePath.TrimStart('/'));
                string m = c.Request.HttpMethod;
                if (m == "PUT")
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(f));
                    using (FileStream outt = File.Create(f))
                    {
                        c.Request.InputStream.CopyTo(outt);
                    }
                }
                else if (!File.Exists(f))
                {
                    c.Response.StatusCode = 404;
                }
                else if (m == "DELETE")
                {
                    File.Delete(f);
                }
                else if (m == "GET")
                {
                    byte[] data = File.ReadAllBytes(f);
                    c.Response.ContentLength64 = data.Length;
                    c.Response.OutputStream.Write(data, 0, data.Length);
                }
                c.Response.Close();
            }
        }

        public static void Main(string[] args)
        {
            Start(args[0], int.Parse(args[1]));
            Console.WriteLine("http://127.0.0.1:" + args[1] + "/ (Ctrl+C 로 끝냄)");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
