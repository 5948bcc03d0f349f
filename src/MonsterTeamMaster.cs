/*
 * Builds the team list from a received dictionary. Each entry under "team" that is itself a list
 * becomes a TeamInventoryModel tagged with its position. TeamList is null until ConvertToModel
 * runs, because the list is created only there, and each call starts a fresh list.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

public class MonsterTeamMaster
{
    public List<TeamInventoryModel> TeamList { get { return team; } }

    protected List<TeamInventoryModel> team;

    public void ConvertToModel(IDictionary body)
    {
        team = new List<TeamInventoryModel>();

        // When GetList returns null, the new list is left empty rather than null.
        IList teamList = WWWReceivedBaseModel.GetList(body, "team");
        if (teamList != null)
        {
            for (int i = 0; i < teamList.Count; i++)
            {
                IList inventory = teamList[i] as IList;
                if (inventory == null)
                {
                    continue;
                }
                var model = new TeamInventoryModel();
                model.ConvertToModel(inventory);
                // The index counts skipped entries too: a non-list entry at slot 1 makes the next
                // team index 2, not 1.
                model.SetTeamIndex(i);
                this.team.Add(model);
            }
        }
    }
}
