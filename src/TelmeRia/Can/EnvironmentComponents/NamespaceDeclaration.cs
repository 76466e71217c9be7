// FeatureAnimComponent imports TelmeRia.Can.EnvironmentComponents and uses no type of it; this declares the namespace so the
// import resolves.
namespace TelmeRia.Can.EnvironmentComponents
{
}
