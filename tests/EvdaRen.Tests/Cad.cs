/*
 * Opens drawings from the data folder beside the test assembly, loads the plug-in's commands into
 * the command line once for the whole run, and runs command-line scripts, returning only the text
 * written during that run. Test parallelization is turned off for the assembly because the active
 * document and the command line are shared static state.
 */
using System.IO;
using Autodesk.AutoCAD.ApplicationServices;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EvdaRen.Tests
{
    /// <summary>
    /// 测试辅助：用替身打开DXF图纸，像宿主一样加载插件，向命令行输入并读回写出的内容
    /// </summary>
    public static class Cad
    {
        /// <summary>
        /// Static, so the plug-in assembly is loaded only once across all tests, even when each
        /// test opens another drawing.
        /// </summary>
        static bool loaded;

        /// <summary>
        /// 打开data下的图纸作为当前文档（null为新图纸），再像宿主的/ld一样加载插件（只加载一次）
        /// </summary>
        public static Document Open(string name)
        {
            Document doc = name == null ? Application.DocumentManager.Add("acad.dwt")
                : Application.DocumentManager.Open(Path.Combine(Path.GetDirectoryName(typeof(Cad).Assembly.Location), "data", name));
            if (!loaded)
            {
                loaded = true;
                CommandLine.Load(typeof(SystemInit).Assembly);
            }
            return doc;
        }

        /// <summary>
        /// 把脚本放入命令行并运行，返回这次写出的内容
        /// </summary>
        public static string Run(string script)
        {
            // The length is taken before input, so the Substring returns only what this script
            // wrote and not earlier output.
            int start = CommandLine.Text.Length;
            CommandLine.Input(script);
            CommandLine.Run();
            return CommandLine.Text.Substring(start);
        }
    }
}
