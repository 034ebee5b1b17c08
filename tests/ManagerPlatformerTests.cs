/*
 * Tests ManagerPlatformer's bookkeeping on the table NaStolu builds: several stakes on one field,
 * the history that keeps ten entries, and state saved in PlayerPrefs that is read back when the
 * scene is rebuilt.
 */
using UnityEngine;
using Xunit;

public class ManagerPlatformerTests : NaStolu
{
    [Fact]
    public void ChipsOnOneFieldAreSummedAndEachIsPaid()
    {
        Komande("drag cip1 17", "drag cip1 17", "drag cip2 17");
        Assert.Equal(3, ManagerPlatformer.ulog.length);
        Assert.Equal("1,200", ManagerPlatformer.nadjiUlog("17"));
        Komande("click btnSpin", "ball 17");
        // 8,800 is left after the 1,200 stake, plus 36 times the stake (43,200) for the win on 17.
        Assert.Equal("52,000", Tekst("chips"));
    }

    [Fact]
    public void HistoryKeepsTenNewestFirst()
    {
        for (int i = 1; i <= 12; i++) ManagerPlatformer.dodajUIstoriju(i);
        Komande("click btnHist");
        Assert.Equal("12", Tekst("last1"));
        Assert.Equal("3", Tekst("last10"));
        // After twelve entries only the ten newest remain.
        Assert.Equal(10, PlayerPrefs.GetString("istorija").Split(',').Length);
    }

    [Fact]
    public void StateComesBackFromPlayerPrefs()
    {
        ManagerPlatformer.dodajNaBalans(250);
        ManagerPlatformer.dodajPoene(5);
        ManagerPlatformer.sacuvajIme("Mika");
        ManagerPlatformer.zapisiID("7");
        ManagerPlatformer.dodajUIstoriju(3);
        Scena.Izgradi();
        Assert.Equal("10,250", Tekst("chips"));
        Assert.Equal(5, ManagerPlatformer.dajPoene());
        Assert.Equal("Mika", ManagerPlatformer.dajIme());
        Assert.Equal(7, ManagerPlatformer.dajId());
        Komande("click btnHist");
        Assert.Equal("3", Tekst("last1"));
    }
}
