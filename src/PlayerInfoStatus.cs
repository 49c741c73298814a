/*
 * Keeps the current user's UserInfo in one static field.
 */
using UnityEngine;

public class PlayerInfoStatus
{
    public static  UserInfo userinfo;
}
