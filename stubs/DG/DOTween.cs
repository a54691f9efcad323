// Stand-in for the DOTween tweening library: the game's files import its namespace and call none of it.
namespace DG.Tweening { }
