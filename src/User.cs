/// <summary>
/// Holds account data filled by JsonUtility, where public fields match JSON keys by name and
/// missing keys keep their defaults.
/// </summary>
[System.Serializable]
public class User
{
    public int authType;
    public string userId;
    public string username;
    public string displayName;
    public string firstName;
    public string middleName;
    public string lastName;
    public string email;
    public string birthday;
    public int gender;
    public string profileLink;
    public string profilePhoto; // 头像链接
    public string authCode; // 认证时返回码
    public bool isValid;
}
