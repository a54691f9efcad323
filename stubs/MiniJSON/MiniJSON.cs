// Stands in for the MiniJSON script (namespace MiniJSON). The game imports the namespace but calls nothing in it.
namespace MiniJSON { }
