/*
 * Wraps HTTP calls to a file server whose base url is read once in the constructor. HEAD checks
 * whether a path exists, GET downloads and unzips, PUT uploads a zipped local file, and DELETE
 * removes one. Most public methods show a small notice window while the blocking request runs.
 * Failures come back as false rather than as exceptions.
 */
using System;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Windows.Forms;
using dravalio.schoolmaster.inicls;

namespace dravalio.schoolmaster.web_hamsu
{
    /// <summary>
    /// 클라우드. 서버 주소는 .\web.ini [web] url
    /// </summary>
    public class Form1
    {
        private string url = "";

        public Form1(int n)
        {
            // Trailing slashes are cut and one is added back, so "a//" and "a" both become "a/",
            // and callers pass paths without a leading slash. If the file or the key is missing,
            // the base becomes "error/".
            url = IniControl.getIni(".\\web.ini", "web", "url").TrimEnd('/') + "/";
        }

        /// <summary>
        /// 클라우드에 파일이 있으면 true
        /// </summary>
        public bool file_exist(string path)
        {
            Form loading = show_loading("클라우드를 확인하고 있습니다");
            bool rst = send("HEAD", path);
            loading.Dispose();
            return rst;
        }

        /// <summary>
        /// 로딩폼 없이 확인한다(작업 스레드용). 경로마다 있으면 '1', 없으면 '0' (예: "10")
        /// </summary>
        public string file_exist2_withoutlodingform(string path1, string path2)
        {
            // Both HEAD requests run one after the other on the calling thread. For example, if
            // only path1 exists the result is "10".
            return (send("HEAD", path1) ? "1" : "0") + (send("HEAD", path2) ? "1" : "0");
        }

        /// <summary>
        /// 내려받아 localdir 에 압축을 푼다(올린 파일의 이름으로)
        /// </summary>
        /// <param name="unzip">늘 true</param>
        /// <param name="s">늘 "0"</param>
        public bool down_one_file_fromweb(string folder, string localdir, string filename, string localname, bool unzip, string s)
        {
            Form loading = show_loading("클라우드에서 자료를 내려받고 있습니다");
            try
            {
                WebClient wc = new WebClient();
                wc.Proxy = null;
                // The whole archive is held in memory. Any failure here or while unpacking lands
                // in the catch and gives false, possibly after some entries were already written.
                byte[] data = wc.DownloadData(url + folder + filename);
                using (ZipArchive zip = new ZipArchive(new MemoryStream(data)))
                {
                    foreach (ZipArchiveEntry en in zip.Entries)
                    {
                        // en.Name drops any folder part of the entry, so every entry lands
                        // directly in localdir and overwrites an existing file of the same name.
                        using (Stream inn = en.Open())
                        using (Stream outt = File.Create(localdir + en.Name))
                        {
                            inn.CopyTo(outt);
                        }
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                loading.Dispose();
            }
        }

        /// <summary>
        /// localfile 을 (그 이름 그대로) 압축해서 클라우드의 folder + filename 으로 올린다
        /// </summary>
        /// <param name="s">늘 "0"</param>
        public bool up_one_file_zip(string folder, string localfile, string s, string filename, string msg_doing, string msg_done)
        {
            Form loading = show_loading(msg_doing);
            try
            {
                MemoryStream ms = new MemoryStream();
                // leaveOpen keeps ms usable after the archive is disposed. The archive writes its
                // directory only on dispose, which is why ToArray comes after the using block. The
                // entry name is the part after the last \ or /, so "a\b.txt" gives "b.txt".
                using (ZipArchive zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
                using (Stream outt = zip.CreateEntry(localfile.Substring(localfile.LastIndexOfAny(new char[] { '\\', '/' }) + 1)).Open())
                using (Stream inn = File.OpenRead(localfile))
                {
                    inn.CopyTo(outt);
                }
                WebClient wc = new WebClient();
                wc.Proxy = null;
                wc.UploadData(url + folder + filename, "PUT", ms.ToArray());
                // Controls[0] is the label added by show_loading. The done message shows only
                // until finally disposes the window.
                loading.Controls[0].Text = msg_done;
                loading.Refresh();
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                loading.Dispose();
            }
        }

        /// <summary>
        /// 클라우드에서 지운다. 없으면 false
        /// </summary>
        public bool del_file(string folder, string filename)
        {
            Form loading = show_loading("클라우드에서 자료를 지우고 있습니다");
            bool rst = send("DELETE", folder + filename);
            loading.Dispose();
            return rst;
        }

        private bool send(string method, string path)
        {
            try
            {
                // GetResponse throws on a non-success status such as 404 as well as on network
                // errors. So true means the server answered with success.
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url + path);
                req.Method = method;
                req.Proxy = null;
                req.GetResponse().Close();
                return true;
            }
            catch
            {
                return false;
            }
        }

        //로딩폼
        private Form show_loading(string msg)
        {
            Form loading = new Form();
            loading.FormBorderStyle = FormBorderStyle.None;
            loading.StartPosition = FormStartPosition.CenterScreen;
            loading.ShowInTaskbar = false;
            loading.Size = new Size(300, 60);
            loading.Controls.Add(new Label() { Text = msg, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
            // Show is modeless and Refresh paints the window at once. This matters because the
            // caller then blocks this thread on the network call and no messages are pumped.
            loading.Show();
            loading.Refresh();
            return loading;
        }
    }
}
