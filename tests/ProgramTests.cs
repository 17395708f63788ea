/*
 * Runs the program under test as a child process against a throwaway folder, then checks its
 * console output and the files it leaves. Folder builds that folder with win and font subfolders
 * and fills font; Run starts the stub there with WINDIR set to win and returns its standard
 * output.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

public class ProgramTests
{
    static string Folder(params string[] fonts)
    {
        var dir = Directory.CreateTempSubdirectory().FullName;
        Directory.CreateDirectory(dir + "/win");
        Directory.CreateDirectory(dir + "/font");
        foreach (var f in fonts)
        {
            // Each font's content is its own name, so a copied font can be told apart from one
            // already present.
            File.WriteAllText(dir + "/font/" + f, f);
        }
        return dir;
    }

    static string Run(string dir)
    {
        var start = new ProcessStartInfo(AppContext.BaseDirectory + "../../../../stubs/run")
        {
            WorkingDirectory = dir,
            RedirectStandardOutput = true
        };
        start.Environment["WINDIR"] = dir + "/win";
        using var process = Process.Start(start);
        // ReadToEnd returns only once the child closes its output stream.
        return process.StandardOutput.ReadToEnd();
    }

    [Fact]
    public void InstallsNewFontsAndLeavesOneAlreadyThere()
    {
        var dir = Folder("A.ttf", "B.otf", "C.ttf");
        var fonts = Directory.CreateDirectory(dir + "/win/fonts").FullName + "/";
        // C.ttf keeps "old" and gets no win.ini entry, yet is still reported as installed.
        File.WriteAllText(fonts + "C.ttf", "old");

        var output = Run(dir);

        var ini = File.ReadAllText(dir + "/win/win.ini");
        Assert.Contains("A.ttf//安装成功\n", output);
        Assert.Contains("B.otf//安装成功\n", output);
        Assert.Contains("C.ttf//安装成功\n", output);
        Assert.Equal("A.ttf", File.ReadAllText(fonts + "A.ttf"));
        Assert.Equal("B.otf", File.ReadAllText(fonts + "B.otf"));
        Assert.Equal("old", File.ReadAllText(fonts + "C.ttf"));
        Assert.Contains("A(TrueType)=A.ttf\n", ini);
        Assert.Contains("B(TrueType)=B.otf\n", ini);
        Assert.DoesNotContain("C(", ini);
    }

    [Fact]
    public void ReportsEachFontThatFailsAsFailed()
    {
        // Here win/fonts is never created, and every font is expected to fail.
        var output = Run(Folder("A.ttf", "B.otf"));

        Assert.Contains("[A] 字体安装失败！原因：", output);
        Assert.Contains("[B] 字体安装失败！原因：", output);
        Assert.Contains("A.ttf//安装失败\n", output);
        Assert.Contains("B.otf//安装失败\n", output);
        Assert.DoesNotContain("安装成功", output);
    }
}
