using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

// The way in: the logo, the loading scene logging in to the game server, and the lobby.
public class StartTests : IDisposable
{
    readonly string dir = GameHelper.TempDir("start");

    public void Dispose()
    {
        Directory.Delete(dir, true);
    }

    [Fact]
    public void FirstStartCreatesThePlayerOnTheServerAndASecondStartFindsIt()
    {
        int port = GameHelper.FreePort();
        string resources = GameHelper.ServerSetting(dir, port);
        using (Process server = GameHelper.StartServer(dir, port))
        {
            try
            {
                string first = GameHelper.RunGame(dir, resources, "seconds 6\nscreen\nkey Escape\nframes 2\nscreen\nsend Popup(Clone) PopupSelectOK\nframes 2\n");
                string nick = Regex.Match(first, @"UI Root/Main/Nick/Label: (\S+)").Groups[1].Value;
                Assert.StartsWith("Pilot", nick);
                Assert.Contains("UI Root/Main/SMGO/m: 3,000", first);
                Assert.Contains("UI Root/Main/SMGO/gold: 30", first);
                Assert.Contains("[UI Root] Main, CampChoice", first);
                Assert.Contains("UI Root/Anchor/Popup(Clone)/text: ゲームを終了しますか？", first);
                Assert.EndsWith("Application.Quit()", first.TrimEnd());
                Assert.Contains("\"NICK\": \"" + nick + "\"", File.ReadAllText(Path.Combine(dir, "users.json")));

                string second = GameHelper.RunGame(dir, resources, "seconds 6\nscreen\n" +
                    "send \"UI Root\" Main_GoProfile\nframes 1\nsend Profile ChangeNickName\ntype Input  Red Baron \nsend Profile UpdateNicknameToServer\nseconds 1\n");
                Assert.Contains("UI Root/Main/Nick/Label: " + nick, second);
                Assert.Contains("\"NICK\": \"Red Baron\"", File.ReadAllText(Path.Combine(dir, "users.json")));
            }
            finally
            {
                server.Kill();
            }
        }
    }

    [Fact]
    public void WithoutAnAnswerFromTheServerTheGameStillReachesTheLobby()
    {
        string resources = GameHelper.ServerSetting(dir, GameHelper.FreePort());
        string output = GameHelper.RunGame(dir, resources, "key Nope\nframes\nseconds x\nseconds 6\nscreen\n");
        Assert.Contains("bad command: key Nope", output);
        Assert.Contains("scene: MainUIScene", output);
        Assert.Contains("UI Root/Main/SMGO/m: 3,000", output);

        // nor with an error page for an answer
        using (var server = new HttpListener())
        {
            int port = GameHelper.FreePort();
            server.Prefixes.Add("http://127.0.0.1:" + port + "/");
            server.Start();
            Task.Run(() =>
            {
                while (server.IsListening)
                {
                    HttpListenerContext request = server.GetContext();
                    byte[] page = Encoding.UTF8.GetBytes("<html>Service Unavailable</html>");
                    request.Response.StatusCode = 503;
                    request.Response.OutputStream.Write(page, 0, page.Length);
                    request.Response.Close();
                }
            });
            output = GameHelper.RunGame(dir, GameHelper.ServerSetting(dir, port), "seconds 6\nscreen\n");
            Assert.Contains("scene: MainUIScene", output);
        }
    }
}
