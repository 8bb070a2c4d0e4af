using System.Collections.Generic;
using UnityEngine;

/// <summary>The three-lane car round (c_Second and its partners): the player's car in the middle of the
/// road, the lanes' waypoints, thirteen mission cars parked out of sight, the dashboard buttons, the
/// steering buttons, the menu sign and the result panel.</summary>
public static class CarRoundScene
{
    /// <summary>Lane heights; z is the lane depth the round snaps the car to.</summary>
    static readonly float[] LaneY = { 2, 0, -2 };

    [Scene("CarRound")]
    public static void Build()
    {
        Kit.Camera(5);
        if (c_global.instance == null) Kit.Obj("Global").AddComponent<c_global>();

        // The round's state and its voice lines: gazel0..gazel12.
        var main = Kit.Obj("MainScr").AddComponent<c_MainScr>();
        main.p_sound = Kit.Obj("Sound").AddComponent<c_sound>();
        for (int i = 0; i < 13; i++) main.p_sound.ml_actionMadamGazel.Add(Kit.Clip("gazel" + i, 2f));

        var canvas = Kit.Obj("Canvas");
        Kit.Button("ButtonLeftSideRul", canvas);
        Kit.Button("ButtonRightSideRul", canvas);
        Kit.Text("TextTest2", canvas);
        foreach (var n in new[] { "ButtonPurple", "ButtonRoof", "ButtonWindow" }) Kit.Button(n, canvas);

        var road = Kit.Obj("Road").AddComponent<c_Second>();
        // Inspector values: no mission car and no coins on the road yet.
        road.pos_Mission_car = road.pos_Mission_car2 = road.pos_coints = c_Second.me_positionPlayer.notUse;
        road.pos_top = Lane("pos_top", 0, 0);
        road.pos_center = Lane("pos_center", 0, 1);
        road.pos_down = Lane("pos_down", 0, 2);
        road.pos_idle = Kit.Obj("pos_idle", null, 0, 50);
        road.ob_car = Kit.Sprite("BlueCar", null, 0, 0, 2, 1);
        road.animRuder = Kit.Anim(Kit.Obj("Ruder", canvas), ("ruderLeft", 0.5f, null), ("ruderRight", 0.5f, null));

        // Car 1 enters at point 0, waits at 1 in front of the player and leaves at 2; car 2 drives the
        // other way, entering at 2 and waiting at 3.
        float[] pointX = { -12, -3, 12, 3 };
        var lanes = new[] { road.ml_topRoadPoints, road.ml_centerRoadPoints, road.ml_downRoadPoints };
        for (int l = 0; l < 3; l++)
            for (int p = 0; p < 4; p++) lanes[l].Add(Lane("lane" + l + "_p" + p, pointX[p], l).transform);

        for (int i = 0; i < 13; i++)
        {
            var car = Kit.Sprite("MissionCar" + i, null, 0, 50, 2, 1);
            Kit.Anim(Kit.Obj("body", car), ("signal", 1f, null), ("fright", 1f, null));
            road.ml_missionCars.Add(car);
        }

        road.ob_rain = Kit.Obj("Rain");
        Kit.Anim(road.ob_rain, ("rain", 1f, null), ("stop", 0.5f, null));
        road.ob_rain.SetActive(false);

        road.aud_rain = Source("aud_rain", Kit.Clip("rain", 10f));
        road.aud_starDell = Source("aud_starDell", Kit.Clip("tick", 0.5f));
        road.aud_mis1 = Source("aud_mis1", null);
        road.aud_mis2 = Source("aud_mis2", null);
        road.aud_mis3 = Source("aud_mis3", null);
        road.aud_mis4 = Source("aud_mis4", null);
        road.aud_rain1 = Source("aud_rain1", null);

        var result = Kit.Obj("ResultPanel").AddComponent<resultFinal>();
        result.panel = Kit.Obj("Result", canvas);
        result.txt_result = Kit.Text("TextResult", result.panel);
        result.panel.SetActive(false);
        road.res_panel_moov = result;
        road.coinsBounus_scr = Kit.Obj("Coins").AddComponent<c_bonusCoins>();

        // The menu sign is hit by a 3D ray, so it has a 3D box collider and the tag the round checks.
        var menu = Kit.Obj("MenuSign", null, 7, 4);
        menu.AddComponent<BoxCollider>().size = new Vector3(1, 1, 1);
        menu.tag = "buttonMenu";

        road.panel_scr = Kit.Obj("Panel").AddComponent<c_paenl>();
        road.game_scr = Kit.Obj("Game").AddComponent<c_game>();
        road.game_scr.second_scr = road;
    }

    static GameObject Lane(string name, float x, int lane)
    {
        var go = Kit.Obj(name, null, x, LaneY[lane]);
        go.transform.position = new Vector3(x, LaneY[lane], LaneY[lane]);
        return go;
    }

    static AudioSource Source(string name, AudioClip clip)
    {
        var source = Kit.Obj(name).AddComponent<AudioSource>();
        source.clip = clip;
        return source;
    }
}
