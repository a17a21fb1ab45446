using System;
using System.IO;
using Xunit;

public class ExampleTests : GameTest
{
    [Fact]
    public void TheStart_PrintsTheStartUpLine_RunsEachCommand_AndAnswersAnUnknownOne()
    {
        // "jump" is the unknown command; "quit" ends Main's reading so that the call returns.
        Console.SetIn(new StringReader("left\njump\nquit\n"));
        Program.Main();
        Assert.Contains("front=chicken name=帅 鸡 球 price= button=Select coins=300 scene=- result= rank=0", Output);
        Assert.Contains("front=sun name=太 阳 price=￥1.00 button=Buy", Output);
        Assert.Contains("unknown command: jump", Output);
    }
}
