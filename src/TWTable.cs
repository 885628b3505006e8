// Files import this namespace of the game and take nothing from it.
namespace TWTable
{
}
