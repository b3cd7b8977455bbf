// The host: plays the engine's part for a user. It loads the "Logo" scene, then reads one command
// a line, hands it to the top popup or else the screen, runs the frames and prints the screen.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// One character per TILE_TYPE value in enum order, so (int)type indexes it: GOAL (2) prints
    /// 'G' and SOFT_SWITCH (4) prints 's'. A switched-on tile is printed upper-case, so an on soft
    /// switch shows as 'S'.
    /// </summary>
    private const string TileChars = " .Gwsh+tmz";

    public static void Main()
    {
        EngineLoop.LoadScene("Logo");
        // The first second of frames lets the Logo scene settle before the first screen is
        // printed.
        EngineLoop.Run(1f);
        Print();

        string t_line;
        // The loop ends at end of input, when ReadLine returns null, or once the engine's quit
        // flag is set.
        while (!EngineLoop.quit && (t_line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + t_line);
            // Only the first word after the command reaches Command. A blank line gives a single
            // empty word and ends in the help text or "(no input now)".
            string[] t_words = t_line.Trim().Split(' ');
            // The seconds are parsed with the invariant culture, so "0.5" reads the same under any
            // locale. Every other command runs a fixed second, which covers short delays such as
            // the clear popup's half second before printing.
            if (t_words[0] == "wait")
                EngineLoop.Run(float.Parse(t_words[1], System.Globalization.CultureInfo.InvariantCulture));
            else
            {
                Command(t_words[0], t_words.Length > 1 ? t_words[1] : "");
                EngineLoop.Run(1f);
            }
            Print();
        }
    }

    private static GameObject Top
    {
        // The last root carrying an IGameScene, which is the screen or the popup added over it. It
        // is null when no root has one, and Command then refuses input.
        get { return EngineLoop.roots.LastOrDefault(r => r.GetComponent<IGameScene>() != null); }
    }

    private static void Command(string _command, string _arg)
    {
        // The order of these checks matters. Consent answers, pause/resume and quit get through
        // even while a lock message is up or no screen exists; every later command needs both an
        // unlocked scene and a Top.
        if (BMGDPR.IsAsking && _command == "tap" && (_arg == "agree" || _arg == "disagree"))
            BMGDPR.Answer(_arg == "agree");
        else if (_command == "pause" || _command == "resume")
            EngineLoop.Broadcast("OnApplicationPause", _command == "pause");
        else if (_command == "quit")
            Application.Quit();
        else if (Scene.LockMessage != null || Top == null)
            Console.WriteLine("(no input now)");
        else if (_command == "tap")
        {
            // Handlers switch on _button.name, so a temporary object named after the button stands
            // in for it. It is destroyed once the message has been delivered.
            GameObject t_button = new GameObject(_arg);
            Top.SendMessage("OnButton", t_button.AddComponent<tk2dUIItem>());
            UnityEngine.Object.Destroy(t_button);
        }
        else if (_command == "select")
            Selectable(Top).ElementAtOrDefault(int.Parse(_arg) - 1)?.SendMessageUpwards("Select");
        else if (_command == "touch")
            Top.SendMessage("TouchScreen");
        else if (_command == "back")
            Top.SendMessage("OnEscape");
        else if (_command == "swipe")
            Top.SendMessage("OnSwipe", Enum.Parse(typeof(CUBE_DIRECTION), _arg.ToUpper()));
        else
            Console.WriteLine("commands: tap NAME, select N, touch, back, swipe up|right|down|left, wait SECONDS, pause, resume, quit");
    }

    /// <summary>The objects under _root, depth first; only the shown ones, board pieces aside, when _shownOnly.</summary>
    private static IEnumerable<GameObject> Tree(GameObject _root, bool _shownOnly)
    {
        // Pruning returns before yielding, so a hidden, zero-scaled, tile or cube object hides its
        // whole subtree. Tiles and the cube are left to PrintBoard.
        if (_shownOnly && (!_root.activeSelf || _root.transform.localScale == Vector3.zero || _root.GetComponent<Tile>() != null || _root.GetComponent<Cube>() != null))
            yield break;

        // Pre-order: a parent comes before its children, which keeps Print's indented listing in
        // tree order.
        yield return _root;
        for (int i = 0; i < _root.transform.childCount; ++i)
            foreach (GameObject t_go in Tree(_root.transform.GetChild(i).gameObject, _shownOnly))
                yield return t_go;
    }

    private static IEnumerable<GameObject> Shown(GameObject _root)
    {
        return Tree(_root, true);
    }

    private static IEnumerable<GameObject> Selectable(GameObject _root)
    {
        // Print numbers these from 1 in this same order, and "select N" picks the N-th of them.
        return Shown(_root).Where(o => o.GetComponent<BoxCollider>() != null && o.GetComponent<BoxCollider>().enabled);
    }

    private static void Print()
    {
        Console.WriteLine("----");
        if (BMGDPR.IsAsking)
            Console.WriteLine("consent dialog: tap agree / tap disagree");
        if (Scene.LockMessage != null)
            Console.WriteLine("LOCKED: " + Scene.LockMessage);

        // Built once from Top, so the [N] marks printed on every root refer to the same list that
        // "select N" uses.
        List<GameObject> t_selectable = Top == null ? new List<GameObject>() : Selectable(Top).ToList();
        foreach (GameObject t_root in EngineLoop.roots.ToArray())
        {
            foreach (GameObject t_go in Shown(t_root))
            {
                // Indents two spaces per parent counted up to the scene's top object; a child of a
                // root gets two spaces.
                string t_line = new string(' ', Depth(t_go) * 2) + t_go.name;
                // The mark is the 1-based position in t_selectable, so the third selectable object
                // reads "[3]".
                if (t_selectable.Contains(t_go))
                    t_line += " [" + (t_selectable.IndexOf(t_go) + 1) + "]";
                if (t_go.GetComponent<tk2dTextMesh>() != null)
                    t_line += " \"" + t_go.GetComponent<tk2dTextMesh>().text.Replace("\n", "\\n") + "\"";
                // Only the x component of a non-unit scale is printed, with two decimals, e.g.
                // "x0.50".
                if (t_go.transform.localScale != Vector3.one)
                    t_line += " x" + t_go.transform.localScale.x.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
                if (t_go.GetComponent<tk2dSlicedSprite>() != null)
                    t_line += " <" + t_go.GetComponent<tk2dSlicedSprite>().spriteName + ">";
                Console.WriteLine(t_line);
            }
            PrintBoard(t_root);
        }

        foreach (string t_alarm in PriveLio.Alarm.registered.Values)
            Console.WriteLine("notification: " + t_alarm);
    }

    private static int Depth(GameObject _go)
    {
        return _go.transform.parent == null ? 0 : Depth(_go.transform.parent.gameObject) + 1;
    }

    /// <summary>The board from above, top row first: tiles by type, the block as #.</summary>
    private static void PrintBoard(GameObject _root)
    {
        // An inactive root draws no board, even when it still holds tiles and a cube.
        if (!_root.activeSelf)
            return;
        // Tree is called unpruned here, because Shown deliberately skips tiles and the cube.
        Tile[] t_tiles = Tree(_root, false).Select(o => o.GetComponent<Tile>()).Where(t => t != null).ToArray();
        Cube t_cube = Tree(_root, false).Select(o => o.GetComponent<Cube>()).FirstOrDefault(c => c != null);
        if (t_tiles.Length == 0 || t_cube == null)
            return;

        Console.WriteLine("block: " + t_cube.type);
        // The cube's cells are included in the bounds, so a block hanging past the board's edge
        // still fits inside the frame.
        List<Point> t_points = t_tiles.Select(t => t.point).Concat(t_cube.point).ToList();
        int t_left = t_points.Min(p => p.x);
        // Grid y grows upward, so rows run from the highest y down to print the top row first.
        for (int y = t_points.Max(p => p.y); y >= t_points.Min(p => p.y); --y)
        {
            // The row covers min x to max x. With x from 2 to 5 it is 4 characters wide, and a
            // tile at x=3 lands at index 1.
            char[] t_row = new string(' ', t_points.Max(p => p.x) - t_left + 1).ToCharArray();
            // Tiles in state NONE stay blank, as they do for GetTile in the play screen.
            foreach (Tile t_tile in t_tiles.Where(t => t.point.y == y && t.state != TILE_STATE.NONE))
                t_row[t_tile.point.x - t_left] = t_tile.state == TILE_STATE.SWITCH_ON ? char.ToUpper(TileChars[(int)t_tile.type]) : TileChars[(int)t_tile.type];
            // The block is drawn after the tiles, so '#' covers the tile it stands on.
            foreach (Point t_point in t_cube.point.Where(p => p.y == y))
                t_row[t_point.x - t_left] = '#';
            Console.WriteLine("|" + new string(t_row) + "|");
        }
    }
}
