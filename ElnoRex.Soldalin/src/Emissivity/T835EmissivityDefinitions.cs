namespace ElnoRex.Soldalin.Emissivity
{
    //Das Codefeld der Datenstruktur ist 40 Byte lang.

    public class T835EmissivityDefinitions
    {
        public const int CodeLength = 40;
        public const int MatrixLength = 220;
        public const int GraphicWidth = 100;
        public const int GraphicHeight = 12;
    }
}
