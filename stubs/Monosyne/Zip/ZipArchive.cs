// Stands in for the engine's Monosyne.Zip.ZipArchive: an asset package the engine opened for the program; Release gives
// it back. The stand-in opens no package, so there is nothing to give back.
namespace Monosyne.Zip
{
    public class ZipArchive
    {
        public void Release()
        {
        }
    }
}
