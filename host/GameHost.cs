/*
 * Runs the game headless from the console. Launch resets the engine and the FairyGUI root,
 * registers two scene builders, loads scene 0 and runs frames until the event queue is empty. Main
 * then loops: Screen prints the topmost view as a tree of slash paths, and Input takes one typed
 * line. Input finds a view by such a path, then either sets its text or fires its click handlers,
 * and settles again. Paths use child names, except inside lists, where they use child indexes, so
 * a path printed by Screen can be typed back in as is.
 */
using System;
using System.Text;
using FairyGUI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityGameFramework.Runtime;

public static class GameHost
{
    /// <summary>
    /// Filled in by the scene 0 builder. Main reads its text right after Launch.
    /// </summary>
    public static Text LoadingTip { get; private set; }

    public static void Launch()
    {
        // Both resets come before any scene is registered, so nothing from an earlier launch stays
        // on the engine or on GRoot.
        Engine.Reset();
        GRoot.Reset();
        SceneManager.RegisterScene(0, "LoadScene", () =>
        {
            LoadingTip = new GameObject("Tips").AddComponent<Text>();
            // The tip Text is handed to LoadScene, which fills it. Main later echoes that text.
            new GameObject("LoadScene").AddComponent<LoadScene>().tipsTextField = LoadingTip;
        });
        // Scene 1 creates every manager and the start object that the UI code reaches through
        // share properties and GameEntry.
        SceneManager.RegisterScene(1, "UIScene", BuildUIScene);
        SceneManager.LoadScene(0);
        // One frame is run here before Settle starts its own loop of frames.
        Engine.Frame();
        Settle();
    }

    private static void BuildUIScene()
    {
        new GameObject("EventComponent").AddComponent<EventComponent>();
        new GameObject("LifeManager").AddComponent<LifeManager>();
        new GameObject("HeroManager").AddComponent<HeroManager>();
        new GameObject("BattleManager").AddComponent<BattleManager>();
        new GameObject("TalentManager").AddComponent<TalentManager>();
        SoundManager sound = new GameObject("SoundManager").AddComponent<SoundManager>();
        // Each sound slot gets its own AudioSource on the manager's object. playMusic and
        // playEffect call Play on these fields, so none of them may be left null.
        sound.music1 = sound.gameObject.AddComponent<AudioSource>();
        sound.music2 = sound.gameObject.AddComponent<AudioSource>();
        sound.pageEffect = sound.gameObject.AddComponent<AudioSource>();
        sound.getHeroEffect = sound.gameObject.AddComponent<AudioSource>();
        sound.levelUpEffect = sound.gameObject.AddComponent<AudioSource>();
        PeopleManager people = new GameObject("PeopleManager").AddComponent<PeopleManager>();
        // Each age slot of PeopleManager gets a separate object that carries a Renderer, built by
        // Figure.
        people.幼年 = Figure("幼年");
        people.青年 = Figure("青年");
        people.中年 = Figure("中年");
        people.老年 = Figure("老年");
        new GameObject("AudioSourceManager").AddComponent<AudioSourceManager>();
        new GameObject("AdManager").AddComponent<AdManager>();
        new GameObject("OfflineTimeManager").AddComponent<OfflineTimeManager>();
        new GameObject("GameStart").AddComponent<GameStart>();
    }

    private static GameObject Figure(string name)
    {
        GameObject figure = new GameObject(name);
        figure.AddComponent<Renderer>();
        return figure;
    }

    public static void Settle()
    {
        // Runs at most 1000 frames. It stops after the first frame that leaves no queued event, or
        // as soon as no EventComponent exists yet, as in the loading scene. Example: a click fires
        // one event, frame 1 dispatches it, nothing new is queued, so the loop returns after a
        // single frame.
        for (int i = 0; i < 1000; i++)
        {
            try
            {
                Engine.Frame();
            }
            catch (Exception e)
            {
                // A failing frame is printed and the loop goes on, so one throwing script does not
                // end settling.
                Console.WriteLine("Exception: " + e);
            }
            // Looked up on every pass, since the component only exists once scene 1 has been built
            // during some frame.
            EventComponent events = GameEntry.GetComponent<EventComponent>();
            if (events == null || !events.HasQueued)
            {
                return;
            }
        }
    }

    public static GComponent Top()
    {
        // With nothing on the root there is no screen. Screen prints a placeholder and Find
        // returns null.
        if (GRoot.inst.numChildren == 0)
        {
            return null;
        }
        GObject top = GRoot.inst.GetChildAt(GRoot.inst.numChildren - 1);
        // The last child of GRoot is the one added most recently. For a Window, its contentPane is
        // returned, so paths start inside the pane.
        return top is Window window ? window.contentPane : top as GComponent;
    }

    public static string Screen()
    {
        GComponent top = Top();
        if (top == null)
        {
            return "== (nothing) ==\n";
        }
        StringBuilder screen = new StringBuilder("== " + top.name + " ==\n");
        Describe(top, "", screen);
        return screen.ToString();
    }

    private static void Describe(GComponent component, string path, StringBuilder screen)
    {
        for (int i = 0; i < component.numChildren; i++)
        {
            GObject child = component.GetChildAt(i);
            // A child with alpha 0 is skipped together with everything below it, because continue
            // also skips the recursion.
            if (child.alpha == 0)
            {
                continue;
            }
            // List items are named by position and everything else by name. Example: the third
            // item of a list called items under the top view prints as items/2.
            string childPath = path + (component is GList ? i.ToString() : child.name);
            // Anything with a click handler counts as a button. Text is added only when the
            // clickable is itself a text field, so a GButton prints without its text.
            if (child is GButton || !child.onClick.isEmpty)
            {
                screen.Append(childPath + " [button]" + (child is GTextField && !string.IsNullOrEmpty(child.text) ? ": " + child.text : "") + "\n");
            }
            else if (child is GTextInput)
            {
                screen.Append(childPath + " [input]: " + child.text + "\n");
            }
            else if (child is GTextField && !string.IsNullOrEmpty(child.text))
            {
                screen.Append(childPath + ": " + child.text + "\n");
            }
            // Buttons are components too, so their children are listed under the button's path.
            if (child is GComponent com)
            {
                Describe(com, childPath + "/", screen);
            }
        }
    }

    public static GObject Find(string path)
    {
        GObject target = Top();
        // Walks one segment at a time from Top. If Top is null or a step lands on a non-component,
        // the result is null.
        foreach (string step in path.Split('/'))
        {
            GComponent com = target as GComponent;
            if (com == null)
            {
                return null;
            }
            // A numeric segment picks a child by index, and an index past the end gives null. Any
            // other segment picks the first child with that name, so a child whose name is all
            // digits can only be reached by index.
            target = int.TryParse(step, out int index) ? (index < com.numChildren ? com.GetChildAt(index) : null) : com.GetChild(step);
        }
        return target;
    }

    public static string Input(string line)
    {
        // Splits only at the first " = ". Example: "name = Tom" sets the text of name to "Tom",
        // and the value is not trimmed. A line with no " = " is treated as a click on the path.
        string[] typed = line.Split(" = ", 2);
        GObject target = Find(typed[0].Trim());
        if (target == null)
        {
            return "No such object: " + typed[0].Trim() + "\n";
        }
        // Disabled objects are neither clicked nor edited.
        if (!target.enabled)
        {
            return "Disabled: " + typed[0].Trim() + "\n";
        }
        try
        {
            if (typed.Length == 2)
            {
                target.text = typed[1];
            }
            else
            {
                // Calls the handlers directly with no event data.
                target.onClick.Call();
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("Exception: " + e);
        }
        // Settles even after an exception, so events queued before the failure are still
        // dispatched.
        Settle();
        // Nothing is printed on success; Main prints the next screen.
        return "";
    }

    public static void Quit()
    {
        // The engine sends Unity's quit message to its components before Main returns.
        Engine.Send("OnApplicationQuit");
    }

    public static void Main()
    {
        // UTF-8 output keeps the Chinese labels and texts readable.
        Console.OutputEncoding = Encoding.UTF8;
        Launch();
        Console.Write("== LoadScene ==\nTips: " + LoadingTip.text + "\n");
        while (!Engine.QuitRequested)
        {
            Console.Write(Screen());
            string line = Console.ReadLine();
            // A null line means the input stream has ended, which is handled like quit.
            if (line == null || line.Trim() == "quit")
            {
                Quit();
                return;
            }
            // A blank line does nothing except reprint the screen.
            if (line.Trim() != "")
            {
                Console.Write(Input(line));
            }
        }
    }
}
