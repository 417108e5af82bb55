/*
 * Every frame, makes the ToolSystem on the same GameObject place a tool whenever bossType is
 * anything other than none. The ToolSystem is fetched once in Awake, so it must be on this
 * GameObject.
 */
using UnityEngine;

public class BossSpawner : MonoBehaviour
{
    private ToolSystem toolSystem;
    public bossTypes bossType;

    void Awake()
    {
        toolSystem = GetComponent<ToolSystem>();
    }

    void Update()
    {
        // All six boss cases make the same call, so bossType only decides between placing and
        // doing nothing; none matches no case.
        switch (bossType)
        {
            case bossTypes.oceanDragon:
                toolSystem.PlaceTool();
                break;
            case bossTypes.mutantCactus:
                toolSystem.PlaceTool();
                break;
            case bossTypes.volcanoKing:
                toolSystem.PlaceTool();
                break;
            case bossTypes.fallingHammer:
                toolSystem.PlaceTool();
                break;
            case bossTypes.towerKing:
                toolSystem.PlaceTool();
                break;
            case bossTypes.shadowSythe:
                toolSystem.PlaceTool();
                break;
        }
    }

    public enum bossTypes
    {
        none,
        oceanDragon,
        mutantCactus,
        volcanoKing,
        fallingHammer,
        towerKing,
        shadowSythe
    }
}
