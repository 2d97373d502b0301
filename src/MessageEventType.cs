/*
 * Holds the string keys used with Messenger.Broadcast and its listeners; a sender and a listener
 * must use the same field for a message to match.
 */
using UnityEngine;

public class MessageEventType
{
    public static string UpdateMonsterPath = "UpdateMonsterPath";

    public static string UpdateTargetData = "UpdateTargetData";

    public static string MonsterPointWalkFinish = "MonsterPointWalkFinish";

    public static string BuildingCostSp = "BuildingCostSp";

    public static string GameFailed = "GameFailed";

    //建筑物按钮平面操纵
    public static string BuildingBtnPlaneControl = "BuildingBtnPlaneControl";

}
