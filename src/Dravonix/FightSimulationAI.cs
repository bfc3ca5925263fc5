/*
 * Start must run before FindBestMove, since it builds from the player the weighting the board
 * scanner uses to pick a swap; the swap is returned as two positions, or all -1 when none is
 * found.
 */
namespace Dravonix
{
    public class FightSimulationAI : FightGameMan
    {
        BoardScanner.CalcWeight calcWeight;

        public void Start()
        {
            calcWeight = BoardScanner.MaxAttackDamage(PlayerMan.player);
        }

        public DataCellPosPair FindBestMove()
        {
            int r1, c1, r2, c2;
            if (BoardScanner.FindBestMove(BoardMan.board, out r1, out c1, out r2, out c2, calcWeight))
            {
                return new DataCellPosPair(r1, c1, r2, c2);
            }
            else
            {
                return new DataCellPosPair(-1, -1, -1, -1);
            }
        }
    }
}
