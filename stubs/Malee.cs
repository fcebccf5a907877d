// Stand-in for the Malee reorderable-list package: an empty namespace, since carsuspen.cs names
// it with a using and calls nothing from it.
namespace Malee
{
}
