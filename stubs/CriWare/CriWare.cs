// Stand-in for CriWare: the game names the namespace only in using lines.
namespace CriWare { }
