/*
 * Supplies a per-machine key string. MachineKey first reads it from hk.cfg in Statics.endereco.
 * Failing that, it takes the GUIDIWS value under HKLM, creating that value with a new GUID when it
 * cannot be read. It writes the result back to the file so later calls skip the registry.
 * GetRegistry and SetRegistry read and write other named values under the same subkey.
 */
using System;
using Microsoft.Win32;
using System.IO;

namespace UtilsBaseCF12
{
    public class RegGuid
    {
        public const string KEYREG = "RegistryCysavo";

        public static string MachineKey()
        {
            RegistryKey k;
            string key = null;
            string dirKey = Statics.endereco;
            string filePath = Path.Combine(dirKey,"hk.cfg");
            try
            {
                // Only the first line is used; a missing or unreadable file is ignored and leads
                // to the registry path.
                StreamReader sr = new StreamReader(filePath);
                key = sr.ReadLine();
                sr.Close();
                sr.Dispose();
                
            }
            catch (Exception)
            {
                 
            }
            if (key == null || key == "")
            {
                try
                {
                    k = Registry.LocalMachine.OpenSubKey(KEYREG);
                    // NUL characters are stripped from the stored string; if the subkey or value
                    // is absent, this throws and the catch creates them.
                    key = k.GetValue("GUIDIWS", null).ToString().Replace("\0",string.Empty);
                    StreamWriter sw = new StreamWriter(filePath);
                    sw.WriteLine(key);
                    sw.Flush();
                    sw.Dispose();
                   
                }
                catch (Exception ex)
                {
                    Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                    k = Registry.LocalMachine.CreateSubKey(KEYREG);
                    k.Close();
                    k = Registry.LocalMachine.OpenSubKey(KEYREG, true);
                    try
                    {                        
                        k.SetValue("GUIDIWS", Guid.NewGuid().ToString());                        
                    }
                    catch (Exception ex1)
                    {
                        Statics.Log.EscreveLog(ex1.StackTrace);
                        // An empty string is returned when the new GUID cannot be written.
                        return "";
                    }
                    key = k.GetValue("GUIDIWS", null).ToString().Replace("\0", string.Empty);

                    StreamWriter sw = new StreamWriter(filePath);
                    key = k.GetValue("GUIDIWS", null).ToString().Replace("\0", string.Empty);
                    sw.WriteLine(key);
                    sw.Flush();
                    sw.Dispose();
                    k.Close();
                }
            }

            return key;
        }
        public static string GetRegistry(string name)
        {
            RegistryKey k = Registry.LocalMachine.OpenSubKey(KEYREG);
            // Throws when the subkey or value does not exist instead of returning null.
            return k.GetValue(name, null).ToString().Replace("\0",string.Empty);
            
        }
        public static void SetRegistry(string name, string value)
        {
            RegistryKey k = Registry.LocalMachine.OpenSubKey(KEYREG, true);
            k.SetValue(name, value);
            k.Close();
        }

    }
}
