using System;
using System.IO;
using Xunit;

namespace Tests
{
    /// <summary>Fresh folders for tests that write files; the program's folder is UtilsBaseCF12.Statics.endereco.</summary>
    public static class TestDirs
    {
        public static string New()
        {
            string dir = Path.Combine(Path.GetTempPath(), "cysatests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }
    }

    /// <summary>Tests that touch the programs' static state run one at a time.</summary>
    [CollectionDefinition("Statics", DisableParallelization = true)]
    public class StaticsCollection { }
}
