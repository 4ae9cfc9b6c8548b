// R2 scratch
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class BuckingTests
{
    [Fact]
    public void Scratch()
    {
        Harness.Boot();
        PlayerPrefs.SetInt("ViewTut", 0);
        Harness.Do("call Menu.BeingPractiseMode", "wait 3", "wait 8");
        var men = UnityEngine.Object.FindObjectsOfType<TypeOfMans>();
        System.IO.File.WriteAllText("/tmp/r2/log.txt", Harness.Log.ToString() + "\n" + Harness.Screen() + "\nmen " + men.Length + "\n" +
            string.Join("\n", men.Select(m => m.name + " " + m.transform.position + " " + (m.GetComponent<MandemsAI>()?.mandemsState.ToString() ?? "chick"))));
    }
}
