/*
 * Runs the built program in its own dotnet process with an empty temporary HOME, and sends it
 * "tree" and "quit" over standard input. It then checks that the printed view tree is the login
 * form, with both inputs and a disabled Log In button.
 */
using System.Diagnostics;
using System.IO;
using Xunit;

namespace ElneTia.Mac.Tests.Startup
{
    /// <summary>
    /// Starts the built program as the README's start command does: its own process, a fresh HOME,
    /// the driver's commands on standard input.
    /// </summary>
    public class StartupTests
    {
        [Fact]
        public void FirstStartShowsTheLoginScreen()
        {
            // The program is the assembly that holds AppDelegate, and that assembly's folder
            // becomes the working directory.
            var program = typeof(AppDelegate).Assembly.Location;
            var info = new ProcessStartInfo("dotnet")
            {
                WorkingDirectory = Path.GetDirectoryName(program),
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            foreach (var argument in new[] { program, "-TrApiBaseUrl", "http://localhost:5080/" })
                info.ArgumentList.Add(argument);
            // With XDG_CONFIG_HOME removed, the XDG convention falls back to this empty HOME, so
            // no saved account from another run is found.
            info.Environment["HOME"] = Directory.CreateTempSubdirectory("elnetia-start-").FullName;
            info.Environment.Remove("XDG_CONFIG_HOME");

            using var process = Process.Start(info);
            // Both output streams are read asynchronously before the wait, so a full pipe cannot
            // stall the child before it quits.
            var errors = process.StandardError.ReadToEndAsync();
            process.StandardInput.WriteLine("tree");
            process.StandardInput.WriteLine("quit");
            var output = process.StandardOutput.ReadToEndAsync();
            // Waits up to 60 seconds for the exit that "quit" asks for.
            Assert.True(process.WaitForExit(60000), "the program did not end on quit");

            var tree = output.Result;
            // On failure the message carries the tree and the error output.
            Assert.True(process.ExitCode == 0, tree + errors.Result);
            Assert.Contains("LoginMainContentView", tree);
            Assert.Contains(" TextInput", tree);
            Assert.Contains(" SecureTextInput", tree);
            Assert.Contains("title=\"Log In\" [disabled]", tree);
            Assert.Contains("title=\"Sign Up!\"", tree);
        }
    }
}
