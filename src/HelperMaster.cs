
/// <summary>
/// Serializable helper entry holding a user ID, a friend flag and a monster inventory.
/// </summary>
[System.Serializable]
public class HelperMaster
{
    public int HelperUserMastersID;
    public bool IsFriend;
    public InventoryModel FriendMonster;
}
