using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Builds the scene Level1 in code, the part that Unity's scene file plays: the objects, and the
/// fields of src/'s scripts that a line of src/ reads. Art is left out.
/// </summary>
public static class Level1
{
    static readonly string[] ToolNames = { "Shovel", "Pickaxe", "Hammer", "Sword" };

    /// <summary>
    /// Registers Level1 with the engine, as GameController reloads it, and loads it.
    /// </summary>
    public static void Load()
    {
        SceneManager.RegisterScene("Level1", Build);
        SceneManager.LoadScene("Level1");
    }

    static void Build()
    {
        GameObject controllerObject = new GameObject("GameController");
        Engine.Add(controllerObject);
        GameController controller = controllerObject.AddComponent<GameController>();

        // Both start in lane 1; weaponSpot is just in front of each, toward its obstacles.
        Player1Controller player1 = Player<Player1Controller>("Player1", -5f, 3.61065f);
        player1.gridSpace = 1;
        player1.weaponSpot = WeaponSpot(player1.transform, 0.6f);
        controller.Player1 = player1.gameObject;
        Player2Controller player2 = Player<Player2Controller>("Player2", 5f, -0.83195f);
        player2.gridSpace = 1;
        player2.weaponSpot = WeaponSpot(player2.transform, -0.6f);
        controller.Player2 = player2.gameObject;

        controller.hazardsP1 = Hazards<HazardMovementP1>();
        controller.hazardsP2 = Hazards<HazardMovementP2>();
        // Player 1 throws toward +x, player 2 toward -x; [4] is the empty hand, which breaks nothing.
        controller.attackToolsP1 = Array.ConvertAll(new[] { "Shovel1", "Pickaxe1", "Hammer1", "Sword1", "Hand1" }, Body<HazardMovementP2>);
        controller.attackToolsP2 = Array.ConvertAll(new[] { "Shovel2", "Pickaxe2", "Hammer2", "Sword2", "Hand2" }, Body<HazardMovementP1>);

        controller.P1Hearts = Shown("P1Heart", "P1Heart", "P1Heart");
        controller.P2Hearts = Shown("P2Heart", "P2Heart", "P2Heart");
        controller.tools1 = Shown(ToolNames);
        controller.tools2 = Shown(ToolNames);
        controller.tools3 = Shown(ToolNames);
        controller.tools4 = Shown(ToolNames);

        controller.scoreText = Label("scoreText");
        controller.scoreText1 = Label("scoreText1");
        controller.blocksBrokenTextP1 = Label("blocksBrokenTextP1");
        controller.blocksBrokenTextP11 = Label("blocksBrokenTextP11");
        controller.blocksBrokenTextP2 = Label("blocksBrokenTextP2");
        controller.blocksBrokenTextP21 = Label("blocksBrokenTextP21");

        // Behind each player, across its six lanes, and one box around the whole field.
        Zone<P1DamageZone>(-6.5f, 2.22f, 1f, 3.5f);
        Zone<P2DamageZone>(6.5f, -2.22f, 1f, 3.5f);
        Zone<PerformanceScript>(0f, 0f, 16f, 9f);
    }

    static T Player<T>(string name, float x, float y) where T : Component, new()
    {
        GameObject player = Body<T>(name);
        player.transform.position = new Vector2(x, y);
        Engine.Add(player);
        return player.GetComponent<T>();
    }

    static Transform WeaponSpot(Transform player, float x)
    {
        GameObject weaponSpot = new GameObject("weaponSpot");
        weaponSpot.transform.parent = player;
        weaponSpot.transform.position = new Vector2(player.position.x + x, player.position.y);
        return weaponSpot.transform;
    }

    static GameObject[] Hazards<T>() where T : Component, new()
    {
        GameObject[] hazards = Array.ConvertAll(new[] { "Dirt", "Stone", "Flower", "Slime" }, Body<T>);
        hazards[0].AddComponent<DirtScript>();
        hazards[1].AddComponent<StoneScript>();
        hazards[2].AddComponent<PotScript>();
        hazards[3].AddComponent<SlimeScript>();
        return hazards;
    }

    /// <summary>
    /// An object tagged with its name, with a 0.5 x 0.5 box, a Rigidbody2D and a script; not yet in the
    /// scene, so a prefab until the caller adds it.
    /// </summary>
    static GameObject Body<T>(string name) where T : Component, new()
    {
        GameObject body = new GameObject(name) { tag = name };
        body.AddComponent<Rigidbody2D>();
        body.AddComponent<Collider2D>().size = new Vector2(0.5f, 0.5f);
        body.AddComponent<T>();
        return body;
    }

    static GameObject[] Shown(params string[] names)
    {
        return Array.ConvertAll(names, name =>
        {
            GameObject shown = new GameObject(name);
            Engine.Add(shown);
            return shown;
        });
    }

    static Text Label(string name)
    {
        GameObject label = new GameObject(name);
        Engine.Add(label);
        return label.AddComponent<Text>();
    }

    static void Zone<T>(float x, float y, float width, float height) where T : Component, new()
    {
        GameObject zone = new GameObject(typeof(T).Name);
        zone.transform.position = new Vector2(x, y);
        zone.AddComponent<Collider2D>().size = new Vector2(width, height);
        zone.AddComponent<T>();
        Engine.Add(zone);
    }
}
