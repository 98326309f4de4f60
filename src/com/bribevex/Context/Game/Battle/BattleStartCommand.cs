/*
 * Command type that the battle context passes to its base binding setup.
 */
namespace com.bribevex.Context.Game.Battle
{
    public class BattleStartCommand : CommandBase
    {
        public override void Execute()
        {
        }
    }
}
