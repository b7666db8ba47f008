using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test runs the example's scene on its data file, with the console captured; an error the
/// host caught fails the test.
/// </summary>
public abstract class SceneTest : IDisposable
{
    private readonly TextWriter console = Console.Out;
    private readonly StringWriter output = new StringWriter();

    protected SceneTest()
    {
        Console.SetOut(output);
        Scene.Load(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")));
        Scene.Build();
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Assert.DoesNotContain("error:", output.ToString());
    }

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Program.Run(line);
        }
    }

    /// <summary>
    /// The first frames, then the first server of the select dialog.
    /// </summary>
    protected static void Connect()
    {
        Run("frames 2", "click ServerSelectDialog/controller/EUROPE");
    }

    /// <summary>
    /// Shows one rating page and waits for its rows.
    /// </summary>
    protected static void ShowPage(string page)
    {
        foreach (GameObject p in Get<MenuRating>("RatingMenu").elements)
        {
            p.SetActive(p.name == page);
        }
        Run("frames 7");
    }

    protected static T Get<T>(string path)
    {
        return GameObject.Find(path).GetComponent<T>();
    }

    protected static string Text(string path)
    {
        return Get<tk2dTextMesh>(path).text;
    }

    protected static T[] Rows<T>(string scrollArea)
    {
        return GameObject.Find(scrollArea + "/contentContainer").transform.Cast<Transform>().Select(t => t.GetComponent<T>()).ToArray();
    }

    protected int Count(string text)
    {
        return Regex.Matches(output.ToString(), Regex.Escape(text)).Count;
    }
}
