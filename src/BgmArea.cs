// The music's sections, sent to FMOD as the value of its MODE parameter
public enum BgmArea
{
    TITLE = 0, // Where the music starts
    LEVEL1 = 1
}
