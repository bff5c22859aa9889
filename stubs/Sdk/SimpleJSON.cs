// Stands in for the SimpleJSON library: RewardCore.cs names the namespace but uses none of its
// types. An empty namespace only counts within one assembly, so this file compiles into the game.
namespace SimpleJSON { }
