// Stand-in for the anti-cheat plugin's CodeStage.AntiCheat.ObscuredTypes, which three scripts import
// and none uses: an empty namespace.
namespace CodeStage.AntiCheat.ObscuredTypes
{
}
