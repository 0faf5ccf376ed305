// Stand-in for CodeStage Anti-Cheat Toolkit: the game names the namespace only in using lines.
namespace CodeStage.AntiCheat.ObscuredTypes { }
