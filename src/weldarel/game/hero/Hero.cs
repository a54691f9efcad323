// The namespace TowerSoldier imports; nothing in it is called.
namespace weldarel.game.hero
{
}
