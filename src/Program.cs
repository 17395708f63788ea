/*
 * Installs every file in the "font" folder under the current working directory as a Windows font,
 * printing one success or failure line per file. Main takes the paths from GetFilePaths and hands
 * each to InstallFont. InstallFont copies the file into the Windows fonts folder, registers it
 * with GDI and writes a "fonts" profile entry, turning any exception into a false result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Threading;

namespace ConsoleApplication2
{
    class Program
    {
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern int WriteProfileString(string lpszSection, string lpszKeyName, string lpszString);

        [DllImport("gdi32")]
        public static extern int AddFontResource(string lpFileName);
        static void Main(string[] args)
        {
            // Only the top level of the folder is listed, and every file is attempted whatever its
            // extension.
            foreach (var s in GetFilePaths(Environment.CurrentDirectory + "\\font"))
            {
                if (InstallFont(s))
                {
                    Console.WriteLine(s + "//安装成功");
                }
                else
                {
                    Console.WriteLine(s + "//安装失败");
                }
            }
            // Waits two seconds before the process exits, so the results stay on screen.
            Thread.Sleep(2000);

        }

        public static List<string> GetFilePaths(string directory)
        {
            var dr = new DirectoryInfo(directory);
            var list = new List<string>();
            var files = dr.GetFiles();
            foreach (FileInfo fi in files)
            {
                list.Add(fi.DirectoryName + "\\" + fi.Name);
            }
            return list;
        }

        /// <summary>  
        /// 安装字体  
        /// </summary>  
        /// <param name="fontFilePath">字体文件全路径名</param>  
        /// <returns>成功或失败</returns>  
        public static bool InstallFont(string fontFilePath)
        {
            try
            {
                //检查权限  
                WindowsIdentity wi = WindowsIdentity.GetCurrent();
                WindowsPrincipal vp = new WindowsPrincipal(wi);
                // This only prints a message and installation still goes ahead, so missing rights
                // show up as an exception caught below.
                if (!vp.IsInRole(WindowsBuiltInRole.Administrator))
                {
                    Console.WriteLine("当前用户无管理员权限，无法安装字体。");
                }

               var desFile= Path.Combine(Environment.GetEnvironmentVariable("WINDIR"), "fonts", Path.GetFileName(fontFilePath));
                // If a file with the same name is already there, nothing is copied or registered,
                // yet the method still returns true.
                if (!File.Exists(desFile))
                {
                    File.Copy(fontFilePath, desFile);
                    AddFontResource(desFile);
                    // For "Foo.ttf" this writes key "Foo(TrueType)" with value "Foo.ttf". The
                    // return values of both native calls are ignored.
                    WriteProfileString("fonts", Path.GetFileNameWithoutExtension(fontFilePath) + "(TrueType)",
                                       Path.GetFileName(fontFilePath));
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(string.Format("[{0}] 字体安装失败！原因：{1}", Path.GetFileNameWithoutExtension(fontFilePath), ex.Message));
                return false;
            }

            return true;
        }
    }
}
