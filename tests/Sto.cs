/*
 * Drives the roulette table through text commands and checks what the scene shows. NaStolu gives
 * each test a new player and a rebuilt table. StoTests covers placing and clearing chips,
 * spinning, payouts, ads, the balance top-up, rebet, the history panel and quitting. Tests run one
 * at a time because Scena and ManagerPlatformer keep static state.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts a new player on the table the example builds, and drives it with the example's commands.</summary>
public abstract class NaStolu
{
    protected readonly StringWriter izlaz = new StringWriter();

    /// <summary>
    /// Prefs are wiped before the table is built, so every build sees a new player; output goes to
    /// izlaz so payout lines can be checked.
    /// </summary>
    protected NaStolu()
    {
        PlayerPrefs.DeleteAll();
        Scena.izlaz = izlaz;
        Scena.Izgradi();
        ManagerPlatformer.ocistiUlog();
        ManagerPlatformer.brojacReklama = 0;
    }

    protected static void Komande(params string[] komande)
    {
        foreach (var k in komande) Scena.Izvrsi(k);
    }

    protected static string Tekst(string ime) => GameObject.Find(ime).GetComponent<GUIText>().text;
    protected static string Tekstura(string ime) => GameObject.Find(ime).GetComponent<GUITexture>().texture?.name;
    protected static float X(string ime) => GameObject.Find(ime).transform.position.x;

    /// <summary>
    /// Chips placed on the table are clones named cipTabla that keep the tag of the rack chip they
    /// came from; the rack chips themselves are left out.
    /// </summary>
    protected static GameObject[] CipoviNaTabli() =>
        Enumerable.Range(1, 5).SelectMany(k => GameObject.FindGameObjectsWithTag("cip" + k)).Where(c => c.name == "cipTabla").ToArray();
}

public class StoTests : NaStolu
{
    [Fact]
    public void DragPlacesAChipAndStakesItsValue_OffTheTableItIsGone()
    {
        Komande("drag cip1 17");
        var cip = Assert.Single(CipoviNaTabli());
        var polje = GameObject.Find("17").transform.position;
        Assert.Equal((polje.x, polje.z), (cip.transform.position.x, cip.transform.position.z));
        // The placed chip's collider is off, while the rack chip stays usable.
        Assert.False(cip.GetComponent<Collider>().enabled);
        Assert.True(GameObject.Find("cip1").GetComponent<Collider>().enabled);
        Assert.Equal("100", ManagerPlatformer.nadjiUlog("17"));
        Assert.Equal("100", Tekst("bet"));

        // A chip dropped off the table adds neither a chip nor a stake.
        Komande("drag cip2 -");
        Assert.Single(CipoviNaTabli());
        Assert.Equal(1, ManagerPlatformer.ulog.length);
        Assert.Equal("100", Tekst("bet"));
    }

    [Fact]
    public void ClickOnAFieldShowsItsStakeForASecond()
    {
        Komande("drag cip1 17", "drag cip2 18", "click 17");
        Assert.Equal("100", Tekst("bet"));
        Komande("wait 1");
        // Clicking a field shows only its stake, 100; one second later the total 1,100 is back.
        Assert.Equal("1,100", Tekst("bet"));
    }

    [Fact]
    public void ClearTakesEveryBetAndChip()
    {
        Komande("drag cip1 17", "drag cip2 red", "click btnClear");
        Assert.Equal("0", Tekst("bet"));
        Assert.Equal(0, ManagerPlatformer.ulog.length);
        // The chip objects are gone only after this wait.
        Komande("wait 0.1");
        Assert.Empty(CipoviNaTabli());
    }

    [Fact]
    public void SpinNeedsABetAndTheChipsForIt()
    {
        Komande("click btnSpin");
        Assert.Equal("Place your bet before spin!", Tekst("msg_text"));
        // A message is shown by moving msg to x 0 and hidden again at x 2 two seconds later.
        Assert.Equal(0, X("msg"));
        Komande("wait 2");
        Assert.Equal(2, X("msg"));

        // Two cip3 stakes are more than the 10,000 balance, so nothing is taken and the wheel does
        // not start.
        Komande("drag cip3 5", "drag cip3 6", "click btnSpin");
        Assert.Equal("You don't have enough chips to place that bet!", Tekst("msg_text"));
        Assert.Equal(0, X("msg"));
        Assert.Equal("10,000", Tekst("chips"));
        Assert.False(detekcijaPolja.vrtiSe);

        Komande("click btnClear", "wait 2", "drag cip1 17", "click btnSpin");
        Assert.Equal("9,900", Tekst("chips"));
        Assert.Equal(2, X("btns"));
        Assert.Equal(2, X("last10all"));
        Assert.True(detekcijaPolja.vrtiSe);
        Assert.Equal("spin", rotacijaTocka.state);
    }

    [Fact]
    public void TheBallsPocketIsPaidAndTheTableReset()
    {
        Komande("drag cip1 17", "drag cip1 black", "drag cip1 17_20", "drag cip1 18", "click btnSpin", "ball 17");
        // Ball 17: straight 100×36 = 3,600, black 100×2 = 200, split 17_20 100×18 = 1,800, and 18
        // loses; 10,000 − 400 + 5,600 = 15,200, and the points are the win divided by 100.
        Assert.Contains("win: \"5,600\"", izlaz.ToString());
        Assert.Equal("17", Tekst("broj2"));
        Assert.Equal("black", Tekstura("broj"));
        Assert.Equal("15,200", Tekst("chips"));
        Assert.Equal(56, ManagerPlatformer.dajPoene());
        Assert.Equal("0", Tekst("bet"));
        Assert.Empty(CipoviNaTabli());
        Assert.Equal(0, X("btns"));
        Komande("click btnHist");
        Assert.Equal("17", Tekst("last1"));
    }

    [Fact]
    public void ZeroPaysOnlyItsOwnBets()
    {
        Komande("drag cip1 0", "drag cip1 0_1_2", "drag cip1 0_2_3", "drag cip1 red", "drag cip1 first12", "drag cip1 odd",
            "click btnSpin", "ball 0");
        // Only the zero bets pay: 0 gives 3,600 and each three-number bet 1,200; with six stakes
        // of 100, 10,000 − 600 + 6,000 = 15,400.
        Assert.Equal("15,400", Tekst("chips"));
        Assert.Equal("green", Tekstura("broj"));
    }

    [Fact]
    public void AnAdIsRequestedEveryFourthRoundAndShownInTheNext()
    {
        var reklama = GameObject.Find("reklama").GetComponent<Reklama>();
        // Each round loses (ball 1 against 17); the fourth round loads an ad and the fifth shows
        // it.
        for (int runda = 1; runda <= 4; runda++) Komande("drag cip1 17", "click btnSpin", "ball 1");
        Assert.True(reklama.ucitana);
        Assert.Equal(0, reklama.prikazano);
        Komande("drag cip1 17", "click btnSpin", "ball 1");
        Assert.Equal(1, reklama.prikazano);
    }

    [Fact]
    public void ANewPlayerGetsChips_ALowBalanceIsToppedUp_TheBalanceOutlivesTheProgram()
    {
        Assert.Equal("10,000", Tekst("chips"));
        Assert.Equal("Additional 10,000 chips were added to your balance!", Tekst("msg_text"));
        Assert.Equal(0, X("msg"));

        // Losing the cip3 stake leaves a low balance, which is raised back to 10,000 with the
        // message shown again.
        Komande("wait 2", "drag cip3 18", "click btnSpin", "ball 17");
        Assert.Equal("10,000", Tekst("chips"));
        Assert.Equal(0, X("msg"));

        Komande("wait 2", "drag cip1 17", "click btnSpin", "ball 17");
        // 10,000 − 100 + 3,600 = 13,500; the rebuilt scene keeps it and, with no top-up, shows no
        // message.
        Assert.Equal("13,500", Tekst("chips"));
        Scena.Izgradi();
        Assert.Equal("13,500", Tekst("chips"));
        Assert.Equal(2, X("msg"));
    }

    [Fact]
    public void RebetPutsTheLastRoundBack()
    {
        Komande("drag cip1 17", "drag cip2 black", "click btnSpin", "ball 5", "click btnRebet");
        Assert.Equal("1,100", Tekst("bet"));
        Assert.Equal("100", ManagerPlatformer.nadjiUlog("17"));
        Assert.Equal("1,000", ManagerPlatformer.nadjiUlog("black"));
        var cipovi = CipoviNaTabli();
        Assert.Equal(2, cipovi.Length);
        var crno = GameObject.Find("black").transform.position;
        Assert.Contains(cipovi, c => c.tag == "cip2" && c.transform.position.x == crno.x && c.transform.position.z == crno.z);
        Assert.All(cipovi, c => Assert.False(c.GetComponent<Collider>().enabled));

        // A second rebet leaves the stakes as they were rather than adding them again.
        Komande("click btnRebet");
        Assert.Equal("1,100", Tekst("bet"));
    }

    [Fact]
    public void HistoryOpensAndCloses()
    {
        Komande("drag cip1 17", "click btnSpin", "ball 23", "click btnHist");
        Assert.Equal(0, X("last10all"));
        Assert.Equal("23", Tekst("last1"));
        Assert.Equal("btn_history_over", Tekstura("btnHist"));
        Komande("click btnHist");
        Assert.Equal(2, X("last10all"));
        Assert.Equal("btn_history", Tekstura("btnHist"));
        // Clicking the open panel itself also closes it.
        Komande("click btnHist", "click last10all");
        Assert.Equal(2, X("last10all"));
    }

    [Fact]
    public void InstructionsGoAndQuitEnds()
    {
        Komande("click msgInstr");
        Assert.Null(GameObject.Find("msgInstr"));
        // The instructions message is destroyed by its click, and quit makes Izvrsi return false.
        Assert.False(Scena.Izvrsi("click quit"));
    }
}
