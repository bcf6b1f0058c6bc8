/*
 * Keeps a single persistent instance that maps mission target names to icon sprites. Awake
 * destroys any extra copy. Otherwise it stores itself as Instance and survives scene loads.
 * GetMissionIcon turns a name into a fixed index in missionSprite.
 */
using UnityEngine;

using System.Collections.Generic;

public class MisionSprite : MonoBehaviour
{
    public Sprite[] missionSprite;
    static MisionSprite _instance;

    protected MisionSprite()
    {
    }

    public static MisionSprite Instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        // The count includes this object, so more than one means another copy already exists; the
        // extra copy is destroyed without becoming Instance.
        if (FindObjectsOfType(typeof(MisionSprite)).Length > 1)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    static Dictionary<string, int> gc;

    public Sprite GetMissionIcon(string targetName)
    {
        Sprite icon = null;

        // Each name maps to a fixed slot, for example "BOSS" to index 9, so missionSprite needs at
        // least ten entries; an unknown name returns null.
        switch (targetName)
        {

            case "CASH":
                icon = missionSprite[0];
                break;

            case "CLOCK":
                icon = missionSprite[1];
                break;
            case "COINS":
                icon = missionSprite[2];
                break;
            case "FLAG":
                icon = missionSprite[3];
                break;

            case "GAS_BOXES":
                icon = missionSprite[4];
                break;

            case "GREEN_BOXS":
                icon = missionSprite[5];
                break;

            case "GREEN_COINS":
                icon = missionSprite[6];
                break;

            case "RED_BOXS":
                icon = missionSprite[7];
                break;

            case "ZOMBIES":
                icon = missionSprite[8];
                break;

            case "BOSS":
                icon = missionSprite[9];
                break;

            default:
                break;

        }
        return icon;

    }
}
