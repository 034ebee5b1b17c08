/*
 * Runs the game's scripts without a player. Izgradi makes every object and component the table
 * scene needs, records each GUI element it makes in pracenje, and runs the first frame. Izvrsi
 * then turns one command into SendMessage calls, Input values or GUI values on those objects, and
 * runs frames through Okvir. Okvir steps Engine by one frame, compares each tracked element's text
 * or texture and on-screen state with what it last saw, and prints only the differences to izlaz.
 * Izgradi has to run before any command, because it sets the culture, resets Engine and fills the
 * list Okvir reads.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;

/// <summary>
/// Does the engine's part: builds the table scene in code, as the scene would hold it, and turns
/// typed commands into the mouse, touch and physics events Unity would send. After each frame it
/// prints what changed on the GUI layer.
/// </summary>
public static class Scena
{
    /// <summary>
    /// Every report and the usage line are written here; it is a public field, so another writer
    /// can be assigned before Izgradi runs.
    /// </summary>
    public static TextWriter izlaz = Console.Out;

    /// <summary>
    /// One tracked GUI element: the content last printed, whether it was last on screen, and
    /// nestao, which is set once its destruction has been printed so that it is printed only once.
    /// </summary>
    class Prati { public GameObject o; public string sadrzaj; public bool vidljiv; public bool nestao; }
    static readonly List<Prati> pracenje = new List<Prati>();

    // The table lies under the camera; on screen, up is -x and right is +z.
    const float X0 = -9.1f, Z0 = -60.5f;

    /// <summary>
    /// The invariant culture makes the n0 chip counts print with ',' as the group separator, and
    /// lets wait read '1.5' whatever the machine's locale. Reset and Clear let a second call start
    /// from an empty world.
    /// </summary>
    public static void Izgradi()
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.Reset();
        pracenje.Clear();

        // Vuci projects through Camera.main, and the MainCamera tag is how Unity picks that
        // camera.
        var kamera = Objekat("kamera", new Vector3(-9.1074f, 20, -60.49449f), "MainCamera");
        kamera.transform.rotation = Quaternion.Euler(90, -90, 0);
        kamera.AddComponent<Camera>();
        kamera.AddComponent<SmoothLookAt>();

        // The fields of the table, before the pockets, so Find("17") finds the field.
        Vector3 Broj(int n) => new Vector3(X0 + (1 - (n - 1) % 3) * 2, 0, Z0 + ((n - 1) / 3 - 5.5f) * 2);
        // Broj lays the numbers out in three rows along x, two units apart, and twelve columns
        // along z, also two apart. For example, n = 1 gives x = X0 + 2 and z = Z0 − 11; n = 3
        // gives x = X0 − 2; n = 36 gives x = X0 − 2 and z = Z0 + 11. Zero sits two units before
        // the first column.
        Polje("0", new Vector3(X0, 0, Z0 - 13));
        for (int n = 1; n <= 36; n++) Polje(n.ToString(), Broj(n));
        string[] tucet = { "first12", "second12", "third12" };
        // k = 0, 1, 2 give z offsets of −8, 0 and 8, which are the middles of columns 1–4, 5–8 and
        // 9–12.
        for (int k = 0; k < 3; k++) Polje(tucet[k], new Vector3(X0 + 3.5f, 0, Z0 + (4 * k - 4) * 2));
        string[] sest = { "first18", "even", "red", "black", "odd", "second18" };
        // z offsets of −10, −6, −2, 2, 6 and 10 centre each field on a pair of columns.
        for (int k = 0; k < 6; k++) Polje(sest[k], new Vector3(X0 + 5.5f, 0, Z0 + (2 * k - 5) * 2));
        // k = 1 takes the row of 12 (x = X0 − 2) and k = 3 the row of 10 (x = X0 + 2). z lands at
        // Z0 + 21, ten units past the last column.
        for (int k = 1; k <= 3; k++) Polje("trecina" + k, Broj(13 - k) + new Vector3(0, 0, 26));
        for (int n = 1; n <= 36; n++)
        {
            // Only numbers with n % 3 ≠ 0 have a neighbour n + 1 in the same column of three, so
            // 3_4 is never made.
            if (n % 3 != 0) Polje(n + "_" + (n + 1), (Broj(n) + Broj(n + 1)) / 2);
            // n ≤ 33 keeps n + 3 within 36.
            if (n <= 33) Polje(n + "_" + (n + 3), (Broj(n) + Broj(n + 3)) / 2);
            // A corner such as 1_2_4_5 sits midway between Broj(1) and Broj(5). 32 is the last n
            // that satisfies both n % 3 ≠ 0 and n + 4 ≤ 36.
            if (n % 3 != 0 && n <= 32) Polje(n + "_" + (n + 1) + "_" + (n + 3) + "_" + (n + 4), (Broj(n) + Broj(n + 4)) / 2);
        }
        // x = X0 + 1 lies between 1 (X0 + 2) and 2 (X0), and z = Z0 − 12 lies between zero and the
        // first column; 0_2_3 mirrors this at X0 − 1.
        Polje("0_1_2", new Vector3(X0 + 1, 0, Z0 - 12));
        Polje("0_2_3", new Vector3(X0 - 1, 0, Z0 - 12));

        var rulet = Objekat("rulet", new Vector3(-2.6f, 0, -8));
        rulet.AddComponent<rotacijaTocka>();
        for (int n = 0; n <= 36; n++)
        {
            float u = n * 2 * Mathf.PI / 37;
            // The 37 pockets are spaced evenly on a circle of radius 3 around the wheel. They
            // carry the tag polje, so Kugla picks them by tag instead of Find, which would return
            // the table field of the same name.
            Objekat(n.ToString(), rulet.transform.position + new Vector3(3 * MathF.Cos(u), 0.5f, 3 * MathF.Sin(u)), "polje").AddComponent<Collider>();
        }
        var kuglica = Objekat("kuglica", new Vector3(-2.6f, 4, -12));
        // With gravity off, Engine.Frame moves the ball only by whatever velocity the scripts give
        // it.
        kuglica.AddComponent<Rigidbody>().useGravity = false;
        kuglica.AddComponent<Collider>().size = new Vector3(0.3f, 0.3f, 0.3f);
        var detekcija = kuglica.AddComponent<detekcijaPolja>();
        detekcija.audioR = kuglica.AddComponent<AudioSource>();
        detekcija.audioB = kuglica.AddComponent<AudioSource>();
        detekcija.audioS = kuglica.AddComponent<AudioSource>();
        detekcija.audioW = kuglica.AddComponent<AudioSource>();
        detekcija.audioWinCount = kuglica.AddComponent<AudioSource>();
        detekcija.audioNoWin = kuglica.AddComponent<AudioSource>();
        Objekat("bump", new Vector3(-2.6f, 0.5f, -5), "bump").AddComponent<Collider>();
        Objekat("hastal", new Vector3(-2.6f, 0.5f, -11), "hastal").AddComponent<Collider>();
        for (int k = 1; k <= 5; k++)
        {
            // The rack chips lie three units apart along z, from Z0 − 6 for cip1 to Z0 + 6 for
            // cip5. Each chip's tag equals its name.
            var cip = Objekat("cip" + k, new Vector3(X0 + 8, 0.2f, Z0 + (k - 3) * 3), "cip" + k);
            cip.AddComponent<DragDemo>();
            cip.AddComponent<Collider>();
            cip.AddComponent<AudioSource>();
        }
        Objekat("GreenCore", new Vector3(0, -10, 0)).AddComponent<Renderer>();

        // The GUI layer: x within 0..1 is on screen, x 2 is off it.
        var btns = Objekat("btns", Vector3.zero);
        Dugme("btnSpin", btns, 0.9f, null).AddComponent<btnSpin>().gameObject.AddComponent<AudioSource>();
        Dugme("btnClear", btns, 0.8f, null).AddComponent<btnClear>();
        Dugme("btnRebet", btns, 0.7f, null).AddComponent<btnRebet>();
        Dugme("btnHist", btns, 0.1f, "btn_history").AddComponent<btnHist>();
        Dugme("btnProf", btns, 0.2f, "btn_list").AddComponent<btnProf>();
        Slika("quit", new Vector3(0.95f, 0.95f, 0)).AddComponent<quitBtn>();
        // x = 2 puts the panel off screen; its text child at x 2.5 is off screen as well.
        var msg = Slika("msg", new Vector3(2, 0.5f, 0));
        Tekst("msg_text", new Vector3(2.5f, 0.5f, 1), "").transform.parent = msg.transform;
        Slika("msgInstr", new Vector3(0.5f, 0.5f, 0)).AddComponent<skloniIns>();
        Tekst("bet", new Vector3(0.3f, 0.05f, 1), "0");
        Tekst("win", new Vector3(0.45f, 0.05f, 1), "0");
        Tekst("chips", new Vector3(0.6f, 0.05f, 1), "0");
        Tekst("broj2", new Vector3(0.5f, 0.9f, 1), "");
        Tekst("poeniIgraca", new Vector3(0.7f, 0.9f, 1), "");
        Tekst("pozicijaIgraca", new Vector3(0.85f, 0.9f, 1), "");
        Slika("broj", new Vector3(2, 0.5f, 1));
        var last10all = Slika("last10all", new Vector3(2, 0.5f, 0));
        last10all.AddComponent<btnHistClose>();
        for (int i = 1; i <= 10; i++)
            Tekst("last" + i, new Vector3(2.05f + 0.09f * i, 0.5f, 1), "").transform.parent = last10all.transform;
        var hs = Slika("HS", new Vector3(2, 0.5f, 0));
        hs.AddComponent<ucitajHS>();
        for (int i = 1; i <= 10; i++)
        {
            // The rows run down the screen 0.07 apart, from y = 0.78 for i = 1 to y = 0.15 for i =
            // 10.
            float y = 0.5f + 0.35f - 0.07f * i;
            Slika("flag" + i, new Vector3(1.6f, y, 1)).transform.parent = hs.transform;
            Tekst("ime" + i, new Vector3(1.7f, y, 1), "").transform.parent = hs.transform;
            Tekst("pos" + i, new Vector3(2, y, 1), "").transform.parent = hs.transform;
        }
        Objekat("reklama", Vector3.zero).AddComponent<Reklama>();

        // A baseline taken before the first frame, so what the first frame's Start calls change is
        // printed as a change.
        foreach (var o in pracenje) { o.sadrzaj = Sadrzaj(o.o); o.vidljiv = NaEkranu(o.o); }
        Okvir();
    }

    static GameObject Objekat(string ime, Vector3 pozicija, string tag = "Untagged")
    {
        var o = new GameObject(ime) { tag = tag };
        o.transform.position = pozicija;
        return o;
    }

    // A bet on the table: highlight off, a trigger for the chips, and the stake on click.
    static void Polje(string ime, Vector3 pozicija)
    {
        // Vuci accepts a drop target only if its tag starts with tabla.
        var o = Objekat(ime, pozicija, "tabla");
        o.AddComponent<Renderer>().enabled = false;
        o.AddComponent<Collider>();
        o.AddComponent<stakeInfo>();
    }

    static GameObject Slika(string ime, Vector3 pozicija, string tekstura = null)
    {
        var o = Objekat(ime, pozicija);
        o.AddComponent<GUITexture>().texture = (Texture)Resources.Load(tekstura);
        pracenje.Add(new Prati { o = o });
        return o;
    }

    static GameObject Dugme(string ime, GameObject btns, float x, string tekstura)
    {
        var o = Slika(ime, new Vector3(x, 0.1f, 0), tekstura);
        o.transform.parent = btns.transform;
        if (tekstura != null) o.AddComponent<resize>();
        return o;
    }

    static GameObject Tekst(string ime, Vector3 pozicija, string tekst)
    {
        var o = Objekat(ime, pozicija);
        o.AddComponent<GUIText>().text = tekst;
        o.AddComponent<resize2>();
        pracenje.Add(new Prati { o = o });
        return o;
    }

    /// <summary>
    /// Only x decides: 0..1 counts as on screen, and the parked value 2 counts as off.
    /// </summary>
    static bool NaEkranu(GameObject o) => o.transform.position.x >= 0 && o.transform.position.x <= 1;

    /// <summary>
    /// A text is quoted, and otherwise the texture's name or none is shown. Every tracked object is
    /// made with a GUIText or a GUITexture.
    /// </summary>
    static string Sadrzaj(GameObject o) => o.GetComponent<GUIText>() is GUIText t
        ? "\"" + t.text + "\"" : "texture " + (o.GetComponent<GUITexture>().texture?.name ?? "none");

    /// <summary>One frame, then what changed on the GUI layer.</summary>
    static void Okvir()
    {
        // Taken before the frame, so each printed line carries the time at which that frame began.
        float t = Time.time;
        Engine.Frame();
        foreach (var p in pracenje.Where(p => !p.nestao))
        {
            // A destroyed Object tests false, and its name is still readable for the message.
            if (!p.o) { Pisi(t, p.o.name + ": gone"); p.nestao = true; continue; }
            var s = Sadrzaj(p.o);
            if (s != p.sadrzaj) Pisi(t, p.o.name + ": " + (p.sadrzaj = s));
            var v = NaEkranu(p.o);
            // A panel's children come and go with it; only the panel is told.
            if (v != p.vidljiv && p.o.transform.parent?.gameObject.GetComponent<GUIElement>() == null)
                Pisi(t, p.o.name + (v ? ": on screen" : ": off screen"));
            // Stored even when nothing was printed, so a child that moves with its panel is never
            // reported later.
            p.vidljiv = v;
        }
    }

    /// <summary>
    /// For t = 1.5 this prints '    1.50s ' before the text, with the time right-aligned in six
    /// characters.
    /// </summary>
    static void Pisi(float t, string tekst) => izlaz.WriteLine($"  {t,6:0.00}s {tekst}");

    static void Sekunde(float sekunde)
    {
        // Seconds are rounded to whole 0.02 s frames: wait 1 runs 50 frames, and a negative value
        // runs none.
        for (int i = (int)Math.Round(sekunde / Engine.step); i > 0; i--) Okvir();
    }

    /// <summary>Runs one command; false once the game has quit.</summary>
    public static bool Izvrsi(string linija)
    {
        var reci = linija.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // The text after the first word keeps its inner spaces, so labels with spaces work for
        // type and press. Extra spaces after the command word stay at its start.
        string ostatak = reci.Length > 1 ? linija.Trim().Substring(reci[0].Length + 1) : "";
        switch (reci.FirstOrDefault())
        {
            // An empty line runs no frame but still waits for pending requests below.
            case null: break;
            case "drag" when reci.Length == 3: Vuci(reci[1], reci[2]); break;
            case "click" when reci.Length == 2: Klik(reci[1]); break;
            case "ball" when reci.Length == 2: Kugla(reci[1]); break;
            // Engine clears typedText and pressedLabel after OnGUI, so each is seen for exactly
            // one frame.
            case "type": GUI.typedText = ostatak; Okvir(); break;
            case "press": GUI.pressedLabel = ostatak; Okvir(); break;
            case "wait" when reci.Length == 2 && float.TryParse(reci[1], out var s): Sekunde(s); break;
            default: izlaz.WriteLine("commands: drag CHIP FIELD|-, click NAME, ball POCKET, type TEXT, press LABEL, wait SECONDS"); break;
        }
        // The score server's answers come in on their own time; frames run until they are in.
        if (WWW.inFlight > 0)
        {
            // Each pass sleeps 10 ms and then runs a frame, for at most 15 s of wall time. The
            // extra frame afterwards gives a coroutine waiting on the finished request a frame in
            // which to resume. After a timeout the command ends with requests still pending.
            for (var kraj = DateTime.Now.AddSeconds(15); WWW.inFlight > 0 && DateTime.Now < kraj; Okvir()) Thread.Sleep(10);
            Okvir();
        }
        return !Application.quitRequested;
    }

    // Mouse down on the rack chip, drag to the field, mouse up, with the trigger messages of that field.
    static void Vuci(string cipIme, string poljeIme)
    {
        var cip = GameObject.Find(cipIme);
        var polje = poljeIme == "-" ? null : GameObject.Find(poljeIme);
        // A chip copy made by rebet has its collider off, so only rack chips can be dragged.
        if (cip?.GetComponent<DragDemo>() == null || !cip.GetComponent<Collider>().enabled) { izlaz.WriteLine("no chip " + cipIme); return; }
        if (poljeIme != "-" && polje?.tag.StartsWith("tabla") != true) { izlaz.WriteLine("no field " + poljeIme); return; }
        var kamera = Camera.main;
        Input.mousePosition = kamera.WorldToScreenPoint(cip.transform.position);
        cip.SendMessage("OnMouseDown");
        Okvir();
        // With -, the pointer ends at the middle of the screen, ten pixels below the top edge, and
        // no trigger is sent.
        Input.mousePosition = polje ? kamera.WorldToScreenPoint(polje.transform.position) : new Vector3(Screen.width / 2, Screen.height - 10, 0);
        cip.SendMessage("OnMouseDrag");
        var okidac = polje?.GetComponent<Collider>();
        if (polje) cip.SendMessage("OnTriggerStay", okidac);
        Okvir();
        cip.SendMessage("OnMouseUp");
        // The trigger is sent again after OnMouseUp, as it would reach a chip still resting on the
        // field in the next physics step.
        if (polje) cip.SendMessage("OnTriggerStay", okidac);
        Okvir();
    }

    // OnMouseDown; a GUI element only while it is on screen, a 3D object only with its collider on.
    static void Klik(string ime)
    {
        var o = GameObject.Find(ime);
        // A GUI element counts only while it is on screen, and a 3D object only while its collider
        // is enabled. An object with neither a GUI element nor a collider cannot be clicked.
        bool moze = o != null && (o.GetComponent<GUIElement>() != null ? NaEkranu(o) : o.GetComponent<Collider>()?.enabled == true);
        if (!moze) { izlaz.WriteLine("nothing to click: " + ime); return; }
        o.SendMessage("OnMouseDown");
        Okvir();
        o.SendMessage("OnMouseUp");
        Okvir();
    }

    // The ball strikes "hastal" and "bump", enters the pocket and stays there each fixed step until
    // the spin settles, then leaves; then the round runs until the buttons are back.
    static void Kugla(string dzepIme)
    {
        var dzep = GameObject.FindGameObjectsWithTag("polje").FirstOrDefault(o => o.name == dzepIme);
        if (dzep == null) { izlaz.WriteLine("no pocket " + dzepIme); return; }
        var kuglica = GameObject.Find("kuglica");
        var okidac = dzep.GetComponent<Collider>();
        kuglica.SendMessage("OnCollisionEnter", new Collision(GameObject.Find("hastal")));
        kuglica.SendMessage("OnCollisionEnter", new Collision(GameObject.Find("bump")));
        kuglica.SendMessage("OnTriggerEnter", okidac);
        // At least one OnTriggerStay is sent even if the spin has already settled. The cap of 1000
        // frames is 20 s of game time.
        for (int i = 0; i < 1000 && (i == 0 || detekcijaPolja.vrtiSe); i++)
        {
            kuglica.SendMessage("OnTriggerStay", okidac);
            Okvir();
        }
        kuglica.SendMessage("OnTriggerExit", okidac);
        var btns = GameObject.Find("btns");
        // The round is over when btns is back at x = 0, or after at most 1000 more frames.
        for (int i = 0; i < 1000 && btns.transform.position.x != 0; i++) Okvir();
    }
}
