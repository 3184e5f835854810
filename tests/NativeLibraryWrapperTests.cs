/*
 * Tests the base class that loads functions from native libraries by path, calling its protected
 * LoadFunction through a small subclass. Loading reports failure by returning a null delegate and
 * a message, and success by returning an empty message.
 */
using System;
using System.IO;
using Xunit;

namespace Tellenix.Valranix.FrameworkExtensions.Tests
{
    /// <summary>
    /// These run through stubs/kernel32.c, the stand-in for Windows' Kernel32.
    /// </summary>
    public class NativeLibraryWrapperTests
    {
        private delegate double CosFunction(double x);

        /// <summary>
        /// This subclass exists only to make the protected LoadFunction callable from the tests.
        /// </summary>
        private class Wrapper : AbstractNativeLibraryWrapper
        {
            public ValueTuple<T, string> Load<T>(string dllPath, string functionName) where T : Delegate
            {
                return LoadFunction<T>(dllPath, functionName);
            }
        }

        [Fact]
        public void LoadFunctionGivesACallableDelegate()
        {
            using (var wrapper = new Wrapper())
            {
                var (cos, error) = wrapper.Load<CosFunction>("libm.so.6", "cos");
                // Success is signalled by an empty string, not by null.
                Assert.Equal("", error);
                Assert.Equal(1.0, cos(0));
            }
        }

        [Fact]
        public void LoadFunctionReportsAMissingLibraryOrFunctionWithoutThrowing()
        {
            using (var wrapper = new Wrapper())
            {
                // A missing library or function gives a null delegate and a message instead of an
                // exception.
                var (noLibrary, libraryError) = wrapper.Load<CosFunction>("libmissing.so", "cos");
                Assert.Null(noLibrary);
                Assert.StartsWith("Cannot load library from libmissing.so", libraryError);

                var (noFunction, functionError) = wrapper.Load<CosFunction>("libm.so.6", "missing");
                Assert.Null(noFunction);
                Assert.StartsWith("Cannot GetProcAddress function missing", functionError);
            }
        }

        [Fact]
        public void DisposeUnloadsALibraryLoadedTwice()
        {
            // No using block here, because the test must look at the process right after Dispose.
            var wrapper = new Wrapper();
            Assert.Equal("", wrapper.Load<Action>("libanl.so.1", "getaddrinfo_a").Item2);
            Assert.Equal("", wrapper.Load<Action>("libanl.so.1", "getaddrinfo_a").Item2);
            // /proc/self/maps lists the files mapped into this process, so this proves the library
            // is loaded.
            Assert.Contains("libanl", File.ReadAllText("/proc/self/maps"));

            wrapper.Dispose();

            // The library must be gone even though it was loaded twice, so Dispose has to release
            // every load.
            Assert.DoesNotContain("libanl", File.ReadAllText("/proc/self/maps"));
        }
    }
}
