// Stand-in for the Bravivio namespace, which HomeController imports and never calls.
namespace Bravivio
{
}
