// Stand-in for what the engine's IPlatform.GetPackageStorageStream gives: one file of a package (a zip) opened for
// reading, as Value; disposing it closes the file and the package.
using System;
using System.IO;
using System.IO.Compression;

namespace Monosyne.Storage
{
    public class PackageEntryStream : IDisposable
    {
        private readonly ZipArchive _package;

        public PackageEntryStream(Stream packageStream, string entryName)
        {
            _package = new ZipArchive(packageStream, ZipArchiveMode.Read);
            var entry = _package.GetEntry(entryName);
            if (entry == null)
            {
                _package.Dispose();
                throw new FileNotFoundException("No such file in the package", entryName);
            }
            Value = entry.Open();
        }

        public Stream Value { get; }

        public void Dispose()
        {
            Value.Dispose();
            _package.Dispose();
        }
    }
}
