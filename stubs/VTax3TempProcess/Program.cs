// Stand-in for VTax3TempProcess.exe, the product's updater that UpdateSystemThread hands over to after
// downloading components into Temp\<folder>\. Plain: it waits for FenroTor to end, copies the folder's
// files into the program's folder and starts FenroTor.exe again.
// Arguments, as UpdateSystemThread passes them: temp folder name, component count, version.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

static class Program
{
    static void Main(string[] args)
    {
        // FenroTor starts it as StartupPath + "\VTax3TempProcess.exe"; the folder is what stands before the file.
        string home = Path.GetDirectoryName(Path.GetFullPath(Environment.GetCommandLineArgs()[0].Replace('\\', '/')));
        string temp = Path.Combine(Path.Combine(home, "Temp"), args[0]);
        for (int i = 0; i < 100 && FenroTorRunning(); i++)
            Thread.Sleep(100);
        foreach (string file in Directory.GetFiles(temp, "*", SearchOption.AllDirectories))
        {
            string target = Path.Combine(home, file.Substring(temp.Length + 1));
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(file, target, true);
        }
        Console.WriteLine("updated " + args[1] + " components to version " + args[2]);
        Process.Start(Path.Combine(home, "FenroTor.exe"));
    }

    // Under Mono the program runs as "mono FenroTor.exe", which only its command line names.
    static bool FenroTorRunning()
    {
        foreach (string process in Directory.GetDirectories("/proc"))
        {
            try
            {
                if (File.ReadAllText(process + "/cmdline").Contains("FenroTor.exe")) return true;
            }
            catch (IOException) { }
        }
        return Process.GetProcessesByName("FenroTor").Length > 0;
    }
}
