/*
 * Static view helpers: lookup of a child by name, float and vector comparison with a tolerance,
 * screen size and DPI rescaled into the 2D camera's units, hex color parsing, conversion of 3D
 * world positions to 2D camera positions, and lookup tables keyed by location or battle slot. Most
 * screen values go through multiplierCamera, which reads Screen.height and the tk2d camera zoom on
 * every use, so results follow changes to resolution or zoom without any caching. safe_offset is
 * the exception: it is stored, and it stays zero until initSafeOffset runs.
 */
using UnityEngine;
using AssemblyCSharp;
using System;
using System.Globalization;
using System.Reflection;

public static class CommonFuncsView{

    /// <summary>
    /// isScreenWide compares against this width in tk2d ScreenExtents units; the test is inclusive.
    /// </summary>
    private static int MIN_WIDTH_WHEN_USE_NEXT_PREV_BUTTONS_IN_SHOP = 1049;

    /// <summary>
    /// GetComponentsInChildren(true) includes inactive objects and the root itself, so the root is
    /// returned if its own name matches. Otherwise the first descendant with that name, in Unity's
    /// returned order, is used, and null if none matches.
    /// </summary>
    public static GameObject getChildrenByName(GameObject go, string name) {
		GameObject go_target = null;

        Transform[] all_children = go.GetComponentsInChildren<Transform>(true);
		
		foreach (var item in all_children) {
			if(item.gameObject.name==name){
				go_target = item.gameObject;
				break;
			}
		}
		return go_target;
	}	

    /// <summary>
    /// Each axis must differ by at most eps, inclusive; (1,2,3) and (1,2,3.000005) are equal with
    /// the default eps.
    /// </summary>
    public static bool equal(this Vector3 v1, Vector3 v2, float eps = 0.00001f)
    {
        return v1.x.equal(v2.x, eps) && v1.y.equal(v2.y, eps) && v1.z.equal(v2.z, eps);
    }

    /// <summary>
    /// Private, so this float extension is only used inside this class.
    /// </summary>
    private static bool equal(this float a, float b, float eps = 0.00001f)
    {
        return Mathf.Abs(a - b) <= eps;
    }

    /// <summary>
    /// True once the pointer is at least 0.2 inch from down_pos, measured in pixels as dpi*0.2: at
    /// 320 dpi that is 64 pixels. If Screen.dpi reports 0, the threshold is 0 and every touch
    /// counts. The z of mousePosition is dropped when it converts to Vector2.
    /// </summary>
    public static bool isScrollableTouch(Vector2 down_pos)
    {
        return Vector2.Distance(down_pos, Input.mousePosition) >= Screen.dpi * 0.2f;
    }

    public static bool isScreenWide
    {
        get
        {
            return size_2d.width >= MIN_WIDTH_WHEN_USE_NEXT_PREV_BUTTONS_IN_SHOP;
        }
    }

    /// <summary>
    /// multiplierCamera cancels out in the ratio, so this is the raw aspect: 1024x768 gives 1.33
    /// (true), 1920x1080 gives 1.78 (false).
    /// </summary>
    public static bool isScreenQuad
    {
        get { return (screenSize.x / screenSize.y) < 1.5f; }
    }

    public static Rect size_2d
    {
        get { return Managers.tk2dCamera().ScreenExtents; }
    }

    public static float multiplierCamera
    {
        // Maps screen pixels to 2D camera units so that the screen height is 640/zoom units; a
        // 1280-pixel-tall screen at zoom 1 gives 0.5.
        get { return 640f / (float)Screen.height / Managers.tk2dCamera().ZoomFactor; }
    }

    public static Vector2 screenSize
    {
        get { return new Vector2(Screen.width * multiplierCamera, Screen.height * multiplierCamera); }
    }

    public static Vector2 halfScreenSize
    {
        // Screen.width / 2 is integer division before scaling, so a width of 1081 is treated as
        // 540.
        get { return new Vector2(Screen.width / 2 * multiplierCamera, Screen.height / 2 * multiplierCamera); }
    }

    public static Vector2 safeOffset
    {
        get { return safe_offset; }
    }

    public static void initSafeOffset()
    {
        // Scales the safe area's lower-left corner into camera units; the value is kept until this
        // is called again.
        safe_offset = new Vector2(Screen.safeArea.xMin * multiplierCamera, (Screen.safeArea.yMin * multiplierCamera));
    }

    private static Vector2 safe_offset = Vector2.zero;

    public static float dpi
    {
        get { return Screen.dpi * multiplierCamera; }
    }

    /// <summary>
    /// Scales a pixel position into camera units, then moves the origin to the screen center. On a
    /// 1280x720 screen at zoom 1 the multiplier is 640/720, so the touch (640,360) becomes (0,0).
    /// </summary>
    public static Vector2 touchToScreen(Vector2 touch)
    {
        touch *= multiplierCamera;
        touch -= halfScreenSize;
        return touch;
    }

	/// <summary>
	/// Copies only field of view and world position and rotation; clipping planes and other
	/// settings are left as they are.
	/// </summary>
	public static void copyCameraSetting	(	Camera where, 
	                 	Camera setting 
	                 ){
		where.fieldOfView = setting.fieldOfView;
		where.transform.position = setting.transform.position;
		where.transform.rotation = setting.transform.rotation;
	}


    /// <summary>
    /// Expects at least six hex digits without a leading '#'; alpha comes from digits 7 and 8 when
    /// present, otherwise 255. "1A2B3C" gives (26,43,60,255). Shorter strings throw from Substring,
    /// and non-hex digits throw from byte.Parse.
    /// </summary>
    public static Color32 hexToColor(string hex)
	{
		byte r = byte.Parse(hex.Substring(0, 2), NumberStyles.HexNumber);
		byte g = byte.Parse(hex.Substring(2, 2), NumberStyles.HexNumber);
		byte b = byte.Parse(hex.Substring(4, 2), NumberStyles.HexNumber);
		byte a = 255;
		if(hex.Length>=8){
			a = byte.Parse(hex.Substring(6, 2), NumberStyles.HexNumber);
		}

		Color32 c = new UnityEngine.Color32(r, g, b, a);
		return c;
	}

	/// <summary>
	/// Creates an instance through the parameterless constructor, reads the named public field by
	/// reflection and formats its value as a string. An unknown field name leaves info null, and
	/// GetValue then throws.
	/// </summary>
	public static string getStringByName(string field_name, Type type){
		object obj = System.Activator.CreateInstance(type);
		var info = type.GetField(field_name);
		var index = string.Format("{0}", info.GetValue(obj));
		return index;
	}

    /// <summary>
    /// The screen point's z is the distance from the main camera, and ScreenToWorldPoint uses it as
    /// the depth in front of the tk2d screen camera.
    /// </summary>
    public static Vector3 screenPosFrom3D(Transform item_transform)
    {
        Vector3 pos = Vector3.zero;
        pos = Managers.mainCamera().WorldToScreenPoint(item_transform.position);
        pos = Managers.tk2dCamera().ScreenCamera.ScreenToWorldPoint(pos);
        return pos;
    }

    /// <summary>
    /// Negates each chosen axis of the converted position.
    /// </summary>
    public static Vector3 screenPosFrom3DInvert(Transform item_transform, bool invert_x = false, bool invert_y = false, bool invert_z = false)
    {
        Vector3 sp = screenPosFrom3D(item_transform);
        if (invert_x) {sp.x *= -1;}
        if (invert_y) {sp.y *= -1;}   
        if (invert_z) {sp.z *= -1;}   
        return sp;
    }

    /// <summary>
    /// Same negation applied to a position that is already in 2D.
    /// </summary>
    public static Vector3 screenPosFrom2DInvert(Vector3 pos, bool invert_x, bool invert_y, bool invert_z)
    {
        if (invert_x) {pos.x *= -1;}
        if (invert_y) {pos.y *= -1;}   
        if (invert_z) {pos.z *= -1;}  
        return pos;
    }

    /// <summary>
    /// The viewer's team gets 8 to 12 and the other team 13 to 17, in slot order POS_N1, POS_N2,
    /// POS_N3, POS_F1, POS_F2; an enemy on POS_N3 gets 15. Any other slot returns -1.
    /// </summary>
    public static int getBattleUnitLayer(UnitPos unit_pos, TeamIdx team_idx)
    {
        if (BattleModel.isInViewerTeam(team_idx))
        {
            switch (unit_pos)
            {
            case UnitPos.POS_N1: return 8;
            case UnitPos.POS_N2: return 9;
            case UnitPos.POS_N3: return 10;
            case UnitPos.POS_F1: return 11;
            case UnitPos.POS_F2: return 12;
            }
        }
        else
        {
            switch (unit_pos)
            {
            case UnitPos.POS_N1: return 13;
            case UnitPos.POS_N2: return 14;
            case UnitPos.POS_N3: return 15;
            case UnitPos.POS_F1: return 16;
            case UnitPos.POS_F2: return 17;
            }
        }

        return -1;
    }
       
    /// <summary>
    /// y is always 0.2 and z depends on slot and team; any other slot gives Vector3.zero.
    /// </summary>
    public static Vector3 getHealthBarPos(UnitPos unit_pos, TeamIdx team_idx)
    {
        if (BattleModel.isInViewerTeam(team_idx))
        {
            switch (unit_pos)
            {
            case UnitPos.POS_N1: return new Vector3(0.0f, 0.2f, 0.02f);
            case UnitPos.POS_N2: return new Vector3(0.0f, 0.2f, 0.11f);
            case UnitPos.POS_N3: return new Vector3(0.0f, 0.2f, 0.10f);
            case UnitPos.POS_F1: return new Vector3(0.0f, 0.2f, 0.23f);
            case UnitPos.POS_F2: return new Vector3(0.0f, 0.2f, 0.15f);
            }
        }
        else
        {
            switch (unit_pos)
            {
            case UnitPos.POS_N1: return new Vector3(0.0f, 0.2f, 0.13f);
            case UnitPos.POS_N2: return new Vector3(0.0f, 0.2f, 0.21f);
            case UnitPos.POS_N3: return new Vector3(0.0f, 0.2f, 0.12f);
            case UnitPos.POS_F1: return new Vector3(0.0f, 0.2f, 0.23f);
            case UnitPos.POS_F2: return new Vector3(0.0f, 0.2f, 0.24f);
            }
        }

        return Vector3.zero;
    }

    /// <summary>
    /// Several location groups share a color, and ids not listed give white. Hex strings are parsed
    /// again on every call.
    /// </summary>
    public static Color getLocationColor(BattleLocationId location_id)
    {
        switch (location_id)
        {
            case BattleLocationId.ARENA_LOCATION:
            return CommonFuncsView.hexToColor("00D4FFFF");
            case BattleLocationId.DARK_LOCATION1:
            case BattleLocationId.DARK_LOCATION2:
            case BattleLocationId.DARK_LOCATION3:
            case BattleLocationId.DARK_LOCATION4:
            return Color.white;
            case BattleLocationId.GREEN_LOCATION1:
            case BattleLocationId.GREEN_LOCATION2:
            case BattleLocationId.GREEN_LOCATION3:
            case BattleLocationId.GREEN_LOCATION4:
            return Color.green;
            case BattleLocationId.SAND_LOCATION1:
            case BattleLocationId.SAND_LOCATION2:
            case BattleLocationId.SAND_LOCATION3:
            case BattleLocationId.SAND_LOCATION4:
            return Color.yellow;
            case BattleLocationId.SNOW_LOCATION1:
            case BattleLocationId.SNOW_LOCATION2:
            case BattleLocationId.SNOW_LOCATION3:
            case BattleLocationId.SNOW_LOCATION4:
            return CommonFuncsView.hexToColor("00D4FFFF");
            case BattleLocationId.VILLAGE_LOCATION1:
            case BattleLocationId.VILLAGE_LOCATION2:
            case BattleLocationId.VILLAGE_LOCATION3:
            case BattleLocationId.VILLAGE_LOCATION4:
            return Color.green;
            case BattleLocationId.HELL_LOCATION1:
            case BattleLocationId.HELL_LOCATION2:
            case BattleLocationId.HELL_LOCATION3:
            case BattleLocationId.HELL_LOCATION4:
            return Color.red;
            case BattleLocationId.FOREST_LOCATION1:
            case BattleLocationId.FOREST_LOCATION2:
            case BattleLocationId.FOREST_LOCATION3:
            case BattleLocationId.FOREST_LOCATION4:
            return Color.green;
            case BattleLocationId.DUNGEON_LOCATION1:
            case BattleLocationId.DUNGEON_LOCATION2:
            case BattleLocationId.DUNGEON_LOCATION3:
            case BattleLocationId.DUNGEON_LOCATION4:
            return Color.green;
            case BattleLocationId.ASIAN_LOCATION1:
            case BattleLocationId.ASIAN_LOCATION2:
            case BattleLocationId.ASIAN_LOCATION3:
            case BattleLocationId.ASIAN_LOCATION4:
            return Color.green;
        }

        return Color.white;
    }

    /// <summary>
    /// Color32 converts implicitly to Color by dividing each byte by 255. Ids not listed give
    /// black.
    /// </summary>
    public static Color getLocationBackgroundColor(BattleLocationId location_id)
    {
        switch (location_id)
        {
            case BattleLocationId.ARENA_LOCATION: return CommonFuncsView.hexToColor("000000FF");
            case BattleLocationId.DARK_LOCATION1: return CommonFuncsView.hexToColor("1B0F10FF");
            case BattleLocationId.DARK_LOCATION2: return CommonFuncsView.hexToColor("1B0F10FF");
            case BattleLocationId.DARK_LOCATION3: return CommonFuncsView.hexToColor("303138FF");
            case BattleLocationId.DARK_LOCATION4: return CommonFuncsView.hexToColor("302A31FF");
            case BattleLocationId.GREEN_LOCATION1: return CommonFuncsView.hexToColor("2A2607FF");
            case BattleLocationId.GREEN_LOCATION2: return CommonFuncsView.hexToColor("37350BFF");
            case BattleLocationId.GREEN_LOCATION3: return CommonFuncsView.hexToColor("343206FF");
            case BattleLocationId.GREEN_LOCATION4: return CommonFuncsView.hexToColor("484514FF");
            case BattleLocationId.SAND_LOCATION1: return CommonFuncsView.hexToColor("3F2F1EFF");
            case BattleLocationId.SAND_LOCATION2: return CommonFuncsView.hexToColor("5A3C21FF");
            case BattleLocationId.SAND_LOCATION3: return CommonFuncsView.hexToColor("63442AFF");
            case BattleLocationId.SAND_LOCATION4: return CommonFuncsView.hexToColor("482F15FF");
            case BattleLocationId.SNOW_LOCATION1: return CommonFuncsView.hexToColor("32494DFF");
            case BattleLocationId.SNOW_LOCATION2: return CommonFuncsView.hexToColor("455557FF");
            case BattleLocationId.SNOW_LOCATION3: return CommonFuncsView.hexToColor("728E91FF");
            case BattleLocationId.SNOW_LOCATION4: return CommonFuncsView.hexToColor("39545FFF");
            case BattleLocationId.VILLAGE_LOCATION1: return CommonFuncsView.hexToColor("172006FF");
            case BattleLocationId.VILLAGE_LOCATION2: return CommonFuncsView.hexToColor("324202FF");
            case BattleLocationId.VILLAGE_LOCATION3: return CommonFuncsView.hexToColor("18200BFF");
            case BattleLocationId.VILLAGE_LOCATION4: return CommonFuncsView.hexToColor("23250AFF");
            case BattleLocationId.HELL_LOCATION1: return CommonFuncsView.hexToColor("0F0502FF");
            case BattleLocationId.HELL_LOCATION2: return CommonFuncsView.hexToColor("53392CFF");
            case BattleLocationId.HELL_LOCATION3: return CommonFuncsView.hexToColor("4A301CFF");
            case BattleLocationId.HELL_LOCATION4: return CommonFuncsView.hexToColor("513D2FFF");
            case BattleLocationId.FOREST_LOCATION1: return CommonFuncsView.hexToColor("182F0BFF");
            case BattleLocationId.FOREST_LOCATION2: return CommonFuncsView.hexToColor("0C270CFF");
            case BattleLocationId.FOREST_LOCATION3: return CommonFuncsView.hexToColor("053644FF");
            case BattleLocationId.FOREST_LOCATION4: return CommonFuncsView.hexToColor("004A89FF");
            case BattleLocationId.DUNGEON_LOCATION1: return CommonFuncsView.hexToColor("0E160DFF");
            case BattleLocationId.DUNGEON_LOCATION2: return CommonFuncsView.hexToColor("242A1EFF");
            case BattleLocationId.DUNGEON_LOCATION3: return CommonFuncsView.hexToColor("1A1D11FF");
            case BattleLocationId.DUNGEON_LOCATION4: return CommonFuncsView.hexToColor("242917FF");
            case BattleLocationId.ASIAN_LOCATION1: return CommonFuncsView.hexToColor("38302EFF");
            case BattleLocationId.ASIAN_LOCATION2: return CommonFuncsView.hexToColor("1F1D14FF");
            case BattleLocationId.ASIAN_LOCATION3: return CommonFuncsView.hexToColor("3B4B32FF");
            case BattleLocationId.ASIAN_LOCATION4: return CommonFuncsView.hexToColor("1A260AFF");
        }

        return Color.black;
    }
    /// <summary>
    /// "0.##" and "0.#" round and drop trailing zeros: 3.456 with 2 gives "3.46", 3.10 gives "3.1",
    /// 3.0 gives "3". Any count other than 1 or 2 rounds to a whole number. The current culture
    /// chooses the decimal separator.
    /// </summary>
    public static string floatRound(float value, int decimal_count)
    {
        string result = null;
        if (decimal_count == 2) {
            result = value.ToString("0.##");
        } else if (decimal_count == 1) {
            result = value.ToString("0.#");
        } else {
            result = value.ToString("0");
        }
        return result;
    }

    /// <summary>
    /// The double is narrowed to float first, so precision beyond float is lost.
    /// </summary>
    public static string floatRound(double value, int decimal_count)
    {
        return floatRound((float)value, decimal_count);
    }

    /// <summary>
    /// Uses the same inclusive tolerance as the float equal helper.
    /// </summary>
    public static bool equalsFloat(float first, float second)
    {
        float epsilon = 0.00001f;
        return Mathf.Abs(first-second) <= epsilon;
    }
}
