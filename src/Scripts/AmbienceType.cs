/*
 * Lists the three ambience kinds: lobby room, truck cabin and outside.
 */
namespace Obdeto
{
    public enum AmbienceType
    {
        lobbyRoom,
        TruckCabin,
        outside
    }
}
