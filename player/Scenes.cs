// Each game's scene, built in code in place of the engine's scene file: only the objects,
// components, names and inspector values that the games' scripts look up or are given, with
// blank placeholders for art.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public static partial class Scenes
{
    public static readonly Dictionary<string, Action> All = new Dictionary<string, Action>
    {
        ["Neolttwigi"] = Neolttwigi,
        ["Quiz"] = Quiz,
        ["RedBean"] = RedBean,
        ["SpotTheDifference"] = SpotTheDifference,
        ["SwingJump"] = SwingJump,
        ["Weeding"] = Weeding,
    };

    static GameObject Node(string name, Transform parent = null, float x = 0f, float y = 0f, bool active = true)
    {
        var node = new GameObject(name);
        node.transform.SetParent(parent);
        node.transform.localPosition = new Vector3(x, y, 0f);
        node.SetActive(active);
        return node;
    }

    static T Add<T>(string name, Transform parent, float x = 0f, float y = 0f) where T : Component
    {
        return Node(name, parent, x, y).AddComponent<T>();
    }

    static TextMeshProUGUI Text(string name, Transform parent) => Add<TextMeshProUGUI>(name, parent);

    /// <summary>A button wired to a handler, its object named after the handler.</summary>
    static Button Button(Transform parent, Action onClick, float x = 0f, float y = 0f)
    {
        var button = Add<Button>(onClick.Method.Name, parent, x, y);
        button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>A panel with its buttons.</summary>
    static GameObject Panel(string name, Transform parent, params Action[] buttons)
    {
        var panel = Node(name, parent);
        foreach (var onClick in buttons)
        {
            Button(panel.transform, onClick);
        }
        return panel;
    }

    static RectTransform Size(Component component, float width, float height)
    {
        var rect = (RectTransform)component.transform;
        rect.sizeDelta = new Vector2(width, height);
        return rect;
    }

    /// <summary>Prefabs live under an inactive root, so that they never run.</summary>
    static Transform Prefabs() => Node("Prefabs", active: false).transform;
}
