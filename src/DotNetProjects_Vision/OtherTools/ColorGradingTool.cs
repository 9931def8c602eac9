public class ColorGradingTool
{
}
