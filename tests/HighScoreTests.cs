/*
 * Runs the high-score panel against a local score server. The game's requests reach that server
 * through the default proxy, and the panel shows its list and the player's id. A new name keeps
 * the id, and once the server is stopped the panel still shows the list it had.
 */
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class HighScoreTests : NaStolu
{
    [Fact]
    public async Task TheListComesFromTheScoreServerAndTheIdIsKept()
    {
        var server = ScoresServer.Napravi(new[] { "--urls", "http://127.0.0.1:0" });
        await server.StartAsync();
        var proxy = HttpClient.DefaultProxy;
        // Port 0 lets the system pick a free port, so the proxy address is read back from Urls;
        // the old proxy is put back in finally.
        HttpClient.DefaultProxy = new WebProxy(server.Urls.First());
        try
        {
            Komande("click btnProf");
            Assert.Equal(0.5f, X("HS"));
            Assert.Equal("btn_list_over", Tekstura("btnProf"));
            Assert.Equal("0 pts", Tekst("poeniIgraca"));
            Assert.Equal("Position:13", Tekst("pozicijaIgraca"));
            Assert.Equal(("Marko", "2 M", "rs"), (Tekst("ime1"), Tekst("pos1"), Tekstura("flag1")));
            Assert.Equal(("Luca", "512 K"), (Tekst("ime5"), Tekst("pos5")));
            Assert.Equal(13, ManagerPlatformer.dajId());

            Komande("type Mika", "press OK");
            Assert.Equal("Mika", ManagerPlatformer.dajIme());
            Assert.Equal(13, ManagerPlatformer.dajId());
            Komande("click btnProf");
            Assert.Equal(2, X("HS"));

            await server.StopAsync();
            Komande("click btnProf");
            Assert.Equal("Marko", Tekst("ime1"));
            Assert.Equal(13, ManagerPlatformer.dajId());
        }
        finally
        {
            HttpClient.DefaultProxy = proxy;
        }
    }
}
