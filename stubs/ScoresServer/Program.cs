// Stand-in for the game's high-score server (rulet/upisi.php and rulet/globalHS.php). It starts from
// its own data file, igraci.txt (ID;name;score;flag), and keeps the players in memory. The game
// reaches it through the http_proxy setting, so the full URL of each request is taken as it comes.
using System.Globalization;

ScoresServer.Napravi(args).Run();

public static class ScoresServer
{
    record Igrac(int Id, string Ime, int Skor, string Zastava);

    public static WebApplication Napravi(string[] args)
    {
        var app = WebApplication.CreateBuilder(args).Build();
        var igraci = File.ReadLines(Path.Combine(AppContext.BaseDirectory, "igraci.txt"))
            .Select(l => l.Split(';'))
            .Select(d => new Igrac(int.Parse(d[0]), d[1], int.Parse(d[2]), d[3]))
            .ToList();

        // ID 0 or an unknown ID gets a new one; answers "ID-position", the rank by score.
        app.MapGet("/rulet/upisi.php", (int ID, string ime, int skor) =>
        {
            lock (igraci)
            {
                var staro = igraci.FirstOrDefault(i => i.Id == ID && ID != 0);
                int id = staro?.Id ?? igraci.Max(i => i.Id) + 1;
                igraci.Remove(staro);
                igraci.Add(new Igrac(id, ime, skor, staro?.Zastava ?? ""));
                return $"{id}-{igraci.Count(i => i.Skor > skor) + 1}";
            }
        });

        // The ten best as "name-score-flag", joined by ",".
        app.MapGet("/rulet/globalHS.php", () =>
        {
            lock (igraci)
                return string.Join(",", igraci.OrderByDescending(i => i.Skor).ThenBy(i => i.Id).Take(10)
                    .Select(i => $"{i.Ime}-{i.Skor.ToString(CultureInfo.InvariantCulture)}-{i.Zastava}"));
        });
        return app;
    }
}
