// The parts import ReelsEngine.Ext.Resolver in 1 file and use no type of it; this declares the
// namespace so the import resolves.
namespace ReelsEngine.Ext.Resolver
{
}
