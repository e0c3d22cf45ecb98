/*
 * Runs the built MigrateTemplateList program as a separate process and checks that it copies the
 * old template list to the folder where the Rx Converter reads it. The old path is not hard-coded
 * here: it is taken from the string constant that the program's own Main loads. The test writes a
 * fake old list, records which folders and files already existed, and restores all of them in
 * `finally`, whether the run passed or not.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Xunit;

namespace RallaRia.Tests.MigrateTemplateList
{
    public class MigrateTemplateListTests
    {
        /// <summary>The old install's template list, below a drive's root, as the program's Main names it.</summary>
        static string OldInstallFile(string exe)
        {
            // `Main` is looked up as a non-public static method, so the assembly is loaded only to
            // read its IL, never to run it.
            MethodInfo main = Assembly.LoadFrom(exe).GetType("MigrateTemplateList.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            byte[] il = main.GetMethodBody().GetILAsByteArray();
            for (int i = 0; i + 4 < il.Length; i++)
                if (il[i] == 0x72 && il[i + 4] == 0x70) // ldstr of a user string
                {
                    // The four bytes after the opcode are the little-endian token that
                    // `ResolveString` turns back into the literal.
                    string text = main.Module.ResolveString(BitConverter.ToInt32(il, i + 1));
                    if (text.EndsWith("RallaRia.TemplateList.xml")) return text;
                }
            // Reached only when no string literal in `Main` ends with the template-list file name.
            throw new InvalidOperationException("Main names no template list");
        }

        /// <summary>
        /// The program, started as the user starts it, copies the old install's template list to the
        /// folder where the Rx Converter (009) reads it: the common application-data folder of its
        /// company and product, without the version folder.
        /// </summary>
        [Fact]
        public void OldTemplateListIsCopiedWhereTheRxConverterReadsIt()
        {
            Assembly converter = typeof(RallaRia.PridaLio.Program).Assembly;
            // The target folder is built from the company and product attributes of the converter
            // assembly, not from literal names.
            string target = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                converter.GetCustomAttribute<AssemblyCompanyAttribute>().Company,
                converter.GetCustomAttribute<AssemblyProductAttribute>().Product, "RallaRia.TemplateList.xml");
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MigrateTemplateList.exe");
            // The path is joined to the root of the temp folder's drive, and backslashes become
            // the platform's separator.
            string old = Path.Combine(Path.GetPathRoot(Path.GetTempPath()), OldInstallFile(exe).Replace('\\', Path.DirectorySeparatorChar));
            string oldFolder = Path.GetDirectoryName(old);
            // The two ancestor folders and the folder itself are recorded with their prior
            // existence, so cleanup removes only the folders this test created, deepest first.
            string[] made = { Path.GetDirectoryName(Path.GetDirectoryName(oldFolder)), Path.GetDirectoryName(oldFolder), oldFolder };
            bool[] existed = Array.ConvertAll(made, Directory.Exists);
            // Existing old and target files are saved as bytes and written back afterwards; files
            // that did not exist before are deleted.
            byte[] oldBefore = File.Exists(old) ? File.ReadAllBytes(old) : null;
            byte[] targetBefore = File.Exists(target) ? File.ReadAllBytes(target) : null;
            try
            {
                Directory.CreateDirectory(oldFolder);
                File.WriteAllText(old, "<TemplateList><Template><Templatename>North N 2025</Templatename></Template></TemplateList>");
                // The program is started under the Mono runtime, with shell execute turned off so
                // that environment variables can be set.
                var start = new ProcessStartInfo("mono", "\"" + exe + "\"")
                    { UseShellExecute = false };
                // `MONO_IOMAP=all` makes Mono ignore case and backslash differences in the paths
                // the program uses.
                start.EnvironmentVariables["MONO_IOMAP"] = "all";
                using (Process program = Process.Start(start))
                {
                    // If the program is still running after 60 seconds, the test fails instead of
                    // waiting forever.
                    Assert.True(program.WaitForExit(60000));
                    Assert.Equal(0, program.ExitCode);
                }
                Assert.Equal(File.ReadAllText(old), File.ReadAllText(target));
            }
            finally
            {
                if (targetBefore != null) File.WriteAllBytes(target, targetBefore);
                else if (File.Exists(target)) File.Delete(target);
                if (oldBefore != null) File.WriteAllBytes(old, oldBefore);
                else if (File.Exists(old)) File.Delete(old);
                for (int i = made.Length - 1; i >= 0; i--)
                    if (!existed[i] && Directory.Exists(made[i])) Directory.Delete(made[i]);
            }
        }
    }
}
