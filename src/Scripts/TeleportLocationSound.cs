/*
 * Lists three teleport location sounds: outside dirt, ladder and deck, cabin seat.
 */
namespace Obdeto
{
    public enum TeleportLocationSound
    {
        outsideDirt,
        ladderAndDeck,
        cabinSeat
    }
}
