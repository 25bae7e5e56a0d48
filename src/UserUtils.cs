/*
 * Turns account JSON into User objects with JsonUtility, returning null for a null or empty string
 * instead of parsing. GetTestUser passes a fixed JSON string through parseUser. Keys that have no
 * matching User field, such as accessToken, are dropped.
 */
using UnityEngine;

public class UserUtils
{
    /// <summary>
    /// 将json解析为User对象
    /// </summary>
    /// <param name="json"></param>
    /// <returns></returns>
    public static User parseUser(string json)
    {
        if (string.IsNullOrEmpty(json))
        {
            return null;
        }
        return JsonUtility.FromJson<User>(json);
    }

    /// <summary>
    /// 获取测试账号
    /// </summary>
    public static User GetTestUser()
    {
        string userStr = "{\"accessToken\":\"YOUR_ACCESS_TOKEN\",\"authCode\":\"YOUR_AUTH_CODE\",\"authType\":1,\"displayName\":\"Alex Sample\",\"email\":\"alex.sample@mail.example\",\"firstName\":\"Alex\",\"gender\":-1,\"isValid\":true,\"lastName\":\"Sample\",\"profilePhoto\":\"https://graph.facebook.com/100000000000001/picture?type\\u003dlarge\",\"userId\":\"100000000000001\",\"username\":\"Alex Sample\"}";
        return parseUser(userStr);
    }
}
