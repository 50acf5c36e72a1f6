// The town's sale, crafting, upgrade (the smithy) and prize-wheel windows: each window's script on
// the town's window object, which ButtonManager opens and closes; the item pickup window's popup.
// Word "press:HANDLER": a click that prints at once what it opened (a caution shows only for a
// moment) and the player's numbers it changed.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class CraftScene
{
    public static void Build()
    {
        Scene.Words["press"] = Press;
        ButtonManager b = Scene.Live<ButtonManager>().First();
        Window<SaleItem>(b.saleWindow, b.Gprocess).barObject = b.itemMakeBar;
        Window<MakeItem>(b.makeItemWindow, b.Gprocess);
        MakeGem gem = Window<MakeGem>(b.makeGemWindow, b.Gprocess);
        gem.topasEx = gem.rubbyEx = gem.emeraldEx = gem.sapairEx = 4;   // the "x4" (language 149) its labels show
        Window<MakeKit>(b.makeKitWindow, b.Gprocess);
        Window<StateUp>(b.smithyWindow, b.Gprocess).statusResultWindow = b.statusResultwindow;
        Scene.Sit("ResultWindowClose", b.statusResultwindow);
        Window<RulletManager>(b.rulletWindow, b.Gprocess, 12);   // the twelve prizes it pays
        b.pView.getItemWindow.SetActive(false);
        b.pView.getItemWindow.AddComponent<Animation>();
        b.pView.getItemWindow.AddComponent<GetItemWindowProcess>();
    }

    static void Press(string handler)
    {
        FieldInfo[] numbers = typeof(PlayerData).GetFields().Where(f => f.FieldType.IsPrimitive).ToArray();
        object[] before = numbers.Select(f => f.GetValue(PlayerData.Instance)).ToArray();
        Scene.Click(handler);
        Host.Frame(0.05f);
        Scene.Show();
        for (int i = 0; i < numbers.Length; i++)
            if (!before[i].Equals(numbers[i].GetValue(PlayerData.Instance)))
                Console.WriteLine($"  {numbers[i].Name}: {before[i]} -> {numbers[i].GetValue(PlayerData.Instance)}");
    }

    /// <summary>The window's script on the closed window object, with its sound, its blanks filled and the guide joined; its buttons sit in the window.</summary>
    public static T Window<T>(GameObject window, GuideWindowProcess guide, int arrays = 42) where T : MonoBehaviour
    {
        window.SetActive(false);
        if (window.GetComponent<AudioSource>() == null) window.AddComponent<AudioSource>();
        T c = window.AddComponent<T>();
        typeof(T).GetField("Gprocess")?.SetValue(c, guide);
        foreach (MethodInfo button in typeof(T).GetMethods().Where(m => m.DeclaringType == typeof(T) && m.Name.EndsWith("Button"))) Scene.Sit(button.Name, window);
        Scene.Fill(c, arrays);
        return c;
    }
}
