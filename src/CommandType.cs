/*
 * Numbers each kind of command a program step can hold; Nothing is the zero default.
 */
namespace KaltgasTool
{
    public enum CommandType
    {
        Nothing = 0,
        SetAbsolute = 1,
        SetAbsoluteChamber = 2,
        SetRelative = 3,
        RepeatUntil = 4,
        Hold = 5,
        RoomTemp = 6,
        Stop = 7,
        RepeatProgram = 8,
        ApproachChamber = 9
    }
}
