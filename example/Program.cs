using System;
using Object = UnityEngine.Object;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using UnityStandardAssets.Vehicles.Car;

/// <summary>
/// The host's part, as the engine's player would do it: loads the scenes of Scenes and plays them
/// from typed commands, one a line. What a command sets off, the game's scripts do.
/// </summary>
public static class Program
{
    static Program()
    {
        Engine.SceneBuilder = Scenes.Build;
    }

    public static void Main()
    {
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try { Run(line); }
            catch (Exception e) { Console.WriteLine("cannot run '" + line + "': " + e.Message); }
        }
    }

    public static void Run(string line)
    {
        string[] a = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0 || a[0].StartsWith("#"))
            return;
        GameObject car = GameObject.Find("Car");
        switch (a[0])
        {
            case "load": SceneManager.LoadScene(a[1]); break;
            case "axis": Input.SetAxis(a[1], float.Parse(a[2], CultureInfo.InvariantCulture)); break;
            case "key": Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), a[1])); break;
            case "release": Input.Release((KeyCode)Enum.Parse(typeof(KeyCode), a[1])); break;
            case "ground":
                foreach (WheelCollider wheel in car.GetComponentsInChildren<WheelCollider>())
                    wheel.isGrounded = a[1] == "on";
                break;
            // The physics engine sends the car OnTriggerEnter with the trigger's collider.
            case "touch": car.SendMessage("OnTriggerEnter", Engine.Find(a[1]).GetComponent<Collider>()); break;
            case "hit": GameObject.Find("Roof").SendMessage("OnCollisionEnter", new Collision()); break;
            case "click": Click(Engine.Find(a[1]), a[2], a.Length > 3 ? a[3] : null); break;
            case "event": Raise(a[1], a.Length > 2 ? a[2] : null); break;
            case "wait": Engine.Run(float.Parse(a[1], CultureInfo.InvariantCulture)); break;
            case "show": Show(car); break;
            default: Console.WriteLine("unknown command: " + line); break;
        }
    }

    // A button's click: the public method on the target's components (or the object itself, as
    // for SetActive), with the argument converted to its parameter's type.
    static void Click(GameObject target, string method, string arg)
    {
        foreach (object o in target.GetComponents<Component>().Cast<object>().Prepend(target))
        {
            MethodInfo m = o.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
            if (m != null)
                m.Invoke(o, arg == null ? null : new[] { Convert.ChangeType(arg, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) });
        }
    }

    // Raises an AceEvents event with the value as obj, or sets a shared value.
    static void Raise(string name, string text)
    {
        int i;
        float f;
        bool b;
        object value = int.TryParse(text, out i) ? i : float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : bool.TryParse(text, out b) ? b : (object)text;
        FieldInfo field = typeof(AceEvents).GetField(name);
        if (field.FieldType != typeof(EventHandler))
            field.SetValue(null, value);
        else if (field.GetValue(null) != null)
            ((EventHandler)field.GetValue(null))(value, null);
    }

    static T[] All<T>()
    {
        return Engine.objects.SelectMany(g => g.GetComponents<T>()).ToArray();
    }

    static void Show(GameObject car)
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name + ", time " + Time.timeSinceLevelLoad.ToString("F2", CultureInfo.InvariantCulture));
        Console.WriteLine("shown: " + string.Join(", ", Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.name)));
        Console.WriteLine("hidden: " + string.Join(", ", Engine.objects.Where(g => !g.activeInHierarchy).Select(g => g.name)));
        Console.WriteLine("texts: " + string.Join(", ", All<Text>().Select(t => t.name + "=" + t.text)));
        Console.WriteLine("fills: " + string.Join(", ", All<Image>().Select(i => i.name + "=" + i.fillAmount.ToString("F2", CultureInfo.InvariantCulture))));
        Console.WriteLine("animators: " + string.Join(", ", All<Animator>().Select(n => n.name + (n.enabled ? "" : " (off)") + string.Concat(n.parameters.Select(p => " " + p.Key + "=" + p.Value)))));
        BlurOptimized blur = Object.FindObjectOfType<BlurOptimized>();
        if (blur != null)
            Console.WriteLine("blur: " + (blur.enabled ? "on" : "off"));
        if (EventSystem.current != null && EventSystem.current.currentSelectedGameObject != null)
            Console.WriteLine("selected: " + EventSystem.current.currentSelectedGameObject.name);
        if (car != null)
        {
            CarController controller = car.GetComponent<CarController>();
            Console.WriteLine("car: " + car.GetComponent<CarUserControl>().currentState + ", position " + car.transform.position + ", rotation " + car.transform.eulerAngles
                + ", speed " + controller.CurrentSpeed.ToString("F2", CultureInfo.InvariantCulture) + ", torque " + controller.m_WheelColliders[0].motorTorque
                + (controller.enabled ? "" : ", controller off"));
        }
        Console.WriteLine("loops: " + string.Join(", ", Object.FindObjectsOfType<AudioSource>().Where(s => s.isPlaying).Select(s => s.clip.name + (s.mute ? " (muted)" : ""))));
        Console.WriteLine("played: " + string.Join(", ", AudioSource.oneShots));
        AudioSource.oneShots.Clear();
        Console.WriteLine("prefs: " + PlayerPrefs.Dump());
    }
}
