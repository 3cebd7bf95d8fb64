// Stand-in for the ActiveSync/RAPI device link, which cannot be had here. The connected collector
// is played by a folder on this machine, named by the environment variable RAPI_DEVICE_DIR: while
// that folder exists, RemoteDeviceManager reports one connected device whose file system is that
// folder (device paths such as "\Windows\x.exe" or "/CysaVo/prod.s3db" are taken relative to it).
// The device registry is kept in the text file "<folder>.reg" beside it, one line per key
// ("Key") or value ("Key\Name=Value"). Connection events are never raised.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace System.Devices
{
    public enum SpecialFolder
    {
        ApplicationData
    }

    public class RapiException : Exception
    {
        public RapiException(string message, Exception inner) : base(message, inner) { }
    }

    public class RemoteDeviceConnectEventArgs : EventArgs
    {
    }

    public class RemoteDeviceManager
    {
        private const string VariavelPasta = "RAPI_DEVICE_DIR";

        public event EventHandler<RemoteDeviceConnectEventArgs> DeviceConnected;
        public event EventHandler<RemoteDeviceConnectEventArgs> DeviceDisconnected;

        public RemoteDeviceList Devices
        {
            get
            {
                string pasta = Environment.GetEnvironmentVariable(VariavelPasta);
                var lista = new List<RemoteDevice>();
                if (!string.IsNullOrEmpty(pasta) && Directory.Exists(pasta))
                    lista.Add(new RemoteDevice(pasta));
                return new RemoteDeviceList(lista);
            }
        }
    }

    public class RemoteDeviceList : IEnumerable<RemoteDevice>
    {
        private readonly List<RemoteDevice> devices;

        public RemoteDeviceList(List<RemoteDevice> devices)
        {
            this.devices = devices;
        }

        public RemoteDevice FirstConnectedDevice
        {
            get { return devices.Count > 0 ? devices[0] : null; }
        }

        public IEnumerator<RemoteDevice> GetEnumerator()
        {
            return devices.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class RemoteDevice
    {
        private readonly string raiz;

        public RemoteDevice(string raiz)
        {
            this.raiz = Path.GetFullPath(raiz).TrimEnd('/', '\\');
        }

        /// <summary>
        /// This stub returns a fixed value, where the real property reports what the connected
        /// device says about itself.
        /// </summary>
        public string Platform
        {
            get { return "PocketPC"; }
        }

        public DeviceRegistryKey DeviceRegistryLocalMachine
        {
            get { return new DeviceRegistryKey(raiz + ".reg", ""); }
        }

        /// <summary>The device's special folder (made in the backing folder when missing, as a device has it).</summary>
        public string GetFolderPath(SpecialFolder pasta)
        {
            // The argument is ignored and the returned path is fixed, where the real call asks the
            // device where that special folder is.
            Directory.CreateDirectory(Local("\\Application Data"));
            return "\\Application Data";
        }

        /// <summary>Maps a device path onto the backing folder.</summary>
        internal string Local(string caminhoDispositivo)
        {
            string rel = caminhoDispositivo.Replace('\\', '/').TrimStart('/');
            return rel == "" ? raiz : Path.Combine(raiz, rel);
        }

        public class DeviceRegistryKey
        {
            private readonly string arquivo;
            private readonly string chave;

            internal DeviceRegistryKey(string arquivo, string chave)
            {
                this.arquivo = arquivo;
                this.chave = chave;
            }

            private List<string> Linhas()
            {
                return File.Exists(arquivo) ? new List<string>(File.ReadAllLines(arquivo)) : new List<string>();
            }

            private string Sub(string nome)
            {
                return chave == "" ? nome : chave + "\\" + nome;
            }

            public DeviceRegistryKey OpenSubKey(string nome)
            {
                if (!Linhas().Contains(Sub(nome)))
                    throw new RapiException("Chave não encontrada: " + Sub(nome), null);
                return new DeviceRegistryKey(arquivo, Sub(nome));
            }

            public DeviceRegistryKey CreateSubKey(string nome)
            {
                List<string> linhas = Linhas();
                if (!linhas.Contains(Sub(nome)))
                {
                    linhas.Add(Sub(nome));
                    File.WriteAllLines(arquivo, linhas.ToArray());
                }
                return new DeviceRegistryKey(arquivo, Sub(nome));
            }

            public void SetValue(string nome, object valor)
            {
                string prefixo = Sub(nome) + "=";
                List<string> linhas = Linhas();
                linhas.RemoveAll(l => l.StartsWith(prefixo));
                linhas.Add(prefixo + valor);
                File.WriteAllLines(arquivo, linhas.ToArray());
            }

            /// <summary>
            /// Values come back as the text that SetValue wrote, so an int stored as 5 is read back
            /// as the string "5", unlike a device registry, which keeps each value's type.
            /// </summary>
            public object GetValue(string nome, object padrao)
            {
                string prefixo = Sub(nome) + "=";
                foreach (string l in Linhas())
                    if (l.StartsWith(prefixo))
                        return l.Substring(prefixo.Length);
                return padrao;
            }

            /// <summary>
            /// Empty in this stub, since each call opens and rewrites the .reg file itself; the
            /// real key releases its handle on the device here.
            /// </summary>
            public void Close()
            {
            }
        }
    }

    public static class RemoteFile
    {
        private static T Executa<T>(Func<T> acao)
        {
            try
            {
                return acao();
            }
            catch (IOException ex)
            {
                throw new RapiException(ex.Message, ex);
            }
            catch (UnauthorizedAccessException ex)
            {
                throw new RapiException(ex.Message, ex);
            }
        }

        internal static void Executa(Action acao)
        {
            Executa<bool>(() => { acao(); return true; });
        }

        public static bool Exists(RemoteDevice dispositivo, string caminho)
        {
            return File.Exists(dispositivo.Local(caminho));
        }

        public static void CopyFileToDevice(RemoteDevice dispositivo, string local, string caminho, bool sobrescreve)
        {
            Executa(() => File.Copy(local, dispositivo.Local(caminho), sobrescreve));
        }

        public static void CopyFileFromDevice(RemoteDevice dispositivo, string caminho, string local, bool sobrescreve)
        {
            Executa(() => File.Copy(dispositivo.Local(caminho), local, sobrescreve));
        }

        public static void Delete(RemoteDevice dispositivo, string caminho)
        {
            Executa(() => File.Delete(dispositivo.Local(caminho)));
        }

        public static void Move(RemoteDevice dispositivo, string origem, string destino)
        {
            Executa(() => File.Move(dispositivo.Local(origem), dispositivo.Local(destino)));
        }

        public static DateTime GetCreationTime(RemoteDevice dispositivo, string caminho)
        {
            return Executa(() => File.GetCreationTime(dispositivo.Local(caminho)));
        }
    }

    public static class RemoteDirectory
    {
        public static bool Exists(RemoteDevice dispositivo, string caminho)
        {
            return Directory.Exists(dispositivo.Local(caminho));
        }

        public static void CreateDirectory(RemoteDevice dispositivo, string caminho)
        {
            RemoteFile.Executa(() => Directory.CreateDirectory(dispositivo.Local(caminho)));
        }

        /// <summary>Names (without folder) of the files in the device folder, in order.</summary>
        public static string[] GetFiles(RemoteDevice dispositivo, string caminho)
        {
            string[] arquivos = Directory.GetFiles(dispositivo.Local(caminho));
            for (int i = 0; i < arquivos.Length; i++)
                arquivos[i] = Path.GetFileName(arquivos[i]);
            Array.Sort(arquivos, StringComparer.Ordinal);
            return arquivos;
        }
    }
}
