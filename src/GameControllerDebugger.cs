/*
 * Helper, kept only in debug builds, that finds the GameController on this object and caches its
 * player and enemy teams and their member controllers. It can also refill skill points across the
 * player team.
 */
using UnityEngine;

public class GameControllerDebugger : MonoBehaviour
{
    public GameController gameController;
    public PlayerTeamController playerTeam;
    public EnemyTeamController enemyTeam;

    public MonsterCardController[] playerMembers;
    public EnemyController[] enemyMembers;

    void Awake()
    {
        if(!Debug.isDebugBuild)
        {
            Destroy(this);
        }
    }
        
	// Use this for initialization
	void Start () 
    {
        Reset();
    }

    [ContextMenu("HealSkillPoint")]
    public void HealSkillPoint(int point)
    {
        playerTeam.HealSkillPointAll(point);
    }

    public void Reset()
    {
        // Reset is also Unity's editor Reset message. The member arrays become null when
        // GetControllers returns an array of some other element type.
        gameController = gameObject.GetComponent<GameController>();
        playerTeam = gameController.GetComponentInChildren<PlayerTeamController>();
        enemyTeam = gameController.GetComponentInChildren<EnemyTeamController>();

        playerMembers = playerTeam.GetControllers() as MonsterCardController[];
        enemyMembers = enemyTeam.GetControllers() as EnemyController[];
    }
}
