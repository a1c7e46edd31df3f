// What the screen holds, for the Player's "show" command and for tests.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Show
{
    /// <summary>Prints the scene's name, the texts of the active objects, and in the game the board.</summary>
    public static void Screen()
    {
        Host.Show("screen", "scene " + Application.loadedLevelName);
        foreach (string text in Texts())
            Host.Show("screen", text);
        Host.Show("device", Device());
        if (Application.loadedLevelName == "TillingGame")
            foreach (string row in Board())
                Host.Show("board", row);
    }

    /// <summary>"name: text" for every active TextMesh and enabled exSpriteFont holding text.</summary>
    public static List<string> Texts()
    {
        var texts = new List<string>();
        foreach (GameObject go in Host.AllObjects())
        {
            if (!go.activeInHierarchy)
                continue;
            TextMesh tm = go.GetComponent<TextMesh>();
            if (tm != null && !string.IsNullOrEmpty(tm.text))
                texts.Add(go.name + ": " + tm.text.Replace("\n", " | "));
            exSpriteFont f = go.GetComponent<exSpriteFont>();
            if (f != null && f.enabled && !string.IsNullOrEmpty(f.text))
                texts.Add(go.name + ": " + f.text.Replace("\n", " | ").TrimEnd(' ', '|'));
        }
        return texts;
    }

    /// <summary>What the device plays: the background music, the sound volume and each camera's distance.</summary>
    public static string Device()
    {
        var line = new StringBuilder();
        AudioA music = (AudioA)Object.FindObjectOfType(typeof(AudioA));
        line.Append("music ").Append(music != null && music.GetComponent<AudioSource>().isPlaying ? "playing" : "stopped");
        line.Append(", sound ").Append(AudioListener.volume > 0 ? "on" : "off");
        foreach (Camera cam in Camera.allCameras)
            line.Append(", ").Append(cam.name).Append(" z ").Append(cam.transform.position.z);
        return line.ToString();
    }

    /// <summary>
    /// The board from Tiller's state: a heading with level, moves and score, then one line per row of colour
    /// numbers as the cubes show them (0 magenta, 1 red, 2 cyan, 3 green, 4 yellow, 5 blue; P a pattern cell); empty without a board.
    /// </summary>
    public static List<string> Board()
    {
        var rows = new List<string>();
        GameObject z = GameObject.Find("Z_camera");
        Tiller t = z == null ? null : z.GetComponent<Tiller>();
        GameObject[,] box = Tiller.box;
        if (t == null || box == null)
            return rows;
        int n = box.GetLength(0);
        rows.Add(n + "x" + box.GetLength(1) + " level " + t.levls.text + " moves " + t.moves
                 + " score " + t.score_T.text + " mode " + (SGS.ModeNo == 0 ? "Classic" : "Pattern, colour " + SGS.CurrentTiller.PrevColorNo));
        for (int i = 0; i < n; i++)
        {
            var row = new StringBuilder();
            for (int j = 0; j < box.GetLength(1); j++)
            {
                if (j > 0) row.Append(' ');
                row.Append(box[i, j] == null ? "." : SGS.ModeNo == 1 && t.setVal[i, j] == 1 ? "P" : Colour(box[i, j]).ToString());
            }
            rows.Add(row.ToString());
        }
        return rows;
    }

    /// <summary>The rotation that shows colour k (Tiller's rot_val).</summary>
    public static readonly Quaternion[] Faces = { Quaternion.Euler(0, 0, 0), Quaternion.Euler(90, 0, 0), Quaternion.Euler(0, 180, 0),
                                           Quaternion.Euler(270, 0, 0), Quaternion.Euler(0, 90, 0), Quaternion.Euler(0, 270, 0) };

    /// <summary>
    /// The colour a cell shows: the game turns a cube to show a colour (Tiller's rot_val), and the flood follows
    /// those turns; a cube still turning shows the colour number it is turning to.
    /// </summary>
    public static int Colour(GameObject cell)
    {
        for (int k = 0; k < Faces.Length; k++)
            if (cell.transform.rotation == Faces[k])
                return k;
        return cell.GetComponent<Logic>().colornumber;
    }
}
