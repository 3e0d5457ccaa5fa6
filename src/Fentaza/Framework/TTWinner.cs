/*
 * Three lowercase winner strings: attacker, defender or tie.
 */
namespace Fentaza.Framework
{
	public sealed class TTWinner  {
		public const string ATTACKER = "attacker";
		public const string DEFENDER = "defender";
		public const string TIE = "tie";
	}
}
