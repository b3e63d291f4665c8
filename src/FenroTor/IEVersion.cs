/*
 * Registers the running executable under the local-machine Internet Explorer feature-control keys
 * so that a hosted browser control emulates the installed IE version. BrowserEmulationSet first
 * has DelKeyValue write 0 for the executable under the browser-emulation and view-source-editor
 * keys. It then gets the IE major version from ieVersion, maps it through ieSoftVersion, and
 * writes the result when nonzero. All access is under HKEY_LOCAL_MACHINE, so write rights there
 * are needed.
 */
using System;
using Microsoft.Win32;
using System.Diagnostics;

namespace FenroTor
{
    public class IEVersion
    {
        public static void BrowserEmulationSet()
        {
            // Resets the entry to 0 first, so when no emulation value is written below, the entry
            // is left at 0.
            DelKeyValue(); 
            //获取程序环境参数
            string appName = Process.GetCurrentProcess().ProcessName + ".exe";

            //写入注册表
            RegistryKey key = Registry.LocalMachine;
            RegistryKey software = key.OpenSubKey(@"SOFTWARE\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_BROWSER_EMULATION", true);
            if (software != null)
            {
                // Exceptions here, including int.Parse failures raised inside ieVersion, are only
                // printed to the console; software is still closed afterwards.
                try
                {
                    //指定版本
                    int version = ieVersion();
                    int ieVersion_ = ieSoftVersion(version);

                    if(ieVersion_!=0)
                        software.SetValue(appName, ieVersion_);
                    key.Close();
                }
                catch (Exception ex)
                {
                    Console.Write(ex.Message);
                }
                software.Close();
            }
        }

        public static int ieVersion()
        {
            RegistryKey key = Registry.LocalMachine;
            // CreateSubKey opens this key writable, or creates it if it is absent. svcVersion is
            // read first and Version is the fallback. The major version is the text before the
            // first dot, so "11.0.9600.16384" gives 11. The method returns 0 when neither value
            // exists.
            key = key.CreateSubKey(@"SOFTWARE\Microsoft\Internet Explorer"); 
            Object msieVersion = key.GetValue("svcVersion");
            if (msieVersion != null)
            {
                key.Close();
                string ieVersionString = msieVersion.ToString();
                string ieVersion = ieVersionString.Split('.')[0];
                return int.Parse(ieVersion);
            }
            msieVersion = key.GetValue("Version");
            key.Close();
            if (msieVersion != null)
            {
                string ieVersionString = msieVersion.ToString();
                string ieVersion = ieVersionString.Split('.')[0];
                return int.Parse(ieVersion);
            }

            return 0;
        }

        private static int ieSoftVersion(int version)
        {
            // Turns the major version into the emulation value: 8 gives 8000, up to 11 giving
            // 11000. Anything below 8 or above 11 gives 0, which the caller treats as "write
            // nothing".
            if (version < 8)
            {
                return 0;
            }
            else if (version == 8)
            {
                return 8000;
            }
            else if (version == 9)
            {
                return 9000;
            }
            else if (version == 10)
            {
                return 10000;
            }
            else if (version == 11)
            {
                return 11000;
            }
            else 
                return 0;
        }
         private static void DelKeyValue()
        {
            string appName = Process.GetCurrentProcess().ProcessName + ".exe";
            try
            {
                RegistryKey localMachine = Registry.LocalMachine;
                RegistryKey del = localMachine.CreateSubKey(@"SOFTWARE\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_BROWSER_EMULATION");
                del.SetValue(appName, 0);
                del.Close();

                del = localMachine.CreateSubKey(@"SOFTWARE\Microsoft\Internet Explorer\MAIN\FeatureControl\FEATURE_VIEW_SOURCE_EDITOR");
                del.SetValue(appName, 0); 
                del.Close();
            }
            catch
            {

            }
        }
    }
}
