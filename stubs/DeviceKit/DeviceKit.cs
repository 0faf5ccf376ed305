// Stand-in for DeviceKit: the game names the namespace only in using lines.
namespace DeviceKit { }
