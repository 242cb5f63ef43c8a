// The start: plays the game from its first scene, laying out each scene as it loads. Each input
// line is one frame's keys (`W D Mouse1`), optionally the mouse as `x,y`, optionally led by a count
// of frames (`25 W`); `Play`, `Exit` and `Resume` click those buttons. Prints a status line a line.
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

bool quit = false;
Application.quitting += () => quit = true;
Engine.SceneLoaded = Layout.Scene;
Layout.Scene(0);
int frame = 0;
System.Console.WriteLine(Status());
string line;
while (!quit && (line = System.Console.ReadLine()) != null)
{
    var words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries).ToList();
    int count = 1;
    if (words.Count > 0 && int.TryParse(words[0], out int n))
    {
        count = n;
        words.RemoveAt(0);
    }
    var keys = new System.Collections.Generic.List<KeyCode>();
    if (words is ["Play"]) Object.FindObjectOfType<Menu>()?.Play();
    else if (words is ["Exit"]) Object.FindObjectOfType<Menu>()?.Exit();
    else if (words is ["Resume"]) Object.FindObjectOfType<Pause>()?.Resume();
    else
        foreach (var word in words)
            if (word.Split(',') is [var x, var y])
                Input.mousePosition = new Vector3(float.Parse(x, CultureInfo.InvariantCulture), float.Parse(y, CultureInfo.InvariantCulture), 0);
            else if (System.Enum.TryParse(word, true, out KeyCode key)) keys.Add(key);
            else System.Console.Error.WriteLine($"unknown key: {word}");
    for (int i = 0; i < count && !quit; i++, frame++) Engine.Frame(keys.ToArray());
    System.Console.WriteLine(Status());
}

string Status()
{
    var s = $"frame {frame} scene {SceneManager.GetActiveScene().buildIndex}";
    if (SceneManager.GetActiveScene().buildIndex == 0) s += " menu";
    var gm = GameManager.Instance;
    if (quit) return s + " quit";
    if (gm == null || gm.player == null) return s;
    var box = gm.player.GetComponent<TextBox>();
    s += System.FormattableString.Invariant($" player {gm.player.transform.position} facing {gm.player.transform.rotation.eulerAngles.y:0} HP {gm.currentHP:0} coins {gm.coins} key {gm.key} boss key {gm.bossKey}");
    return box.textBox.activeSelf && !string.IsNullOrEmpty(box.sofiDialoge.text) ? s + $" says \"{box.sofiDialoge.text?.Replace('\n', ' ')}\"" : s;
}
