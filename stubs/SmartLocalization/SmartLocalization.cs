// Stand-in for SmartLocalization: the game names the namespace only in using lines.
namespace SmartLocalization { }
