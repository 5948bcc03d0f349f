/*
 * Root of the monster tab. In Awake it takes each sub-view controller from its prefab instance and
 * wires them together. The top view receives the first screen of each flow; training, evolution,
 * coupling and limit break are chained step to step; and most controllers receive the shared
 * navigationController. Show makes the top view the navigation root the first time and otherwise
 * shows the active view again. Hide waits for the active view to hide before deactivating this
 * object. Requests for monster info fade the title to black, then open the info screen through
 * homeTabController, which is available only after Start.
 */
using UnityEngine;

public class MonsterViewController : UITabViewController
{
	[SerializeField]
	private UISubViewPrefab monsterTopView = null;
	[SerializeField]
	private UISubViewPrefab monsterTeamView = null;
	[SerializeField]
	private UISubViewPrefab monsterBoxView = null;
	[SerializeField]
	private UISubViewPrefab monsterTeamOrganizeView = null;
	[SerializeField]
	private UISubViewPrefab monsterTrainingView = null;
	[SerializeField]
	private UISubViewPrefab monsterTrainingBaseSelectView = null;
	[SerializeField]
	private UISubViewPrefab monsterTrainingDirectionView = null;
	
	[SerializeField]
	private UISubViewPrefab monsterSortView = null;
	
	[SerializeField]
	private UISubViewPrefab monsterEvolutionBaseSelectView = null;
	[SerializeField]
	private UISubViewPrefab monsterEvolutionDirectionView = null;
	
	[SerializeField]
	private UISubViewPrefab monsterCouplingFirstSelectView = null;
	[SerializeField]
	private UISubViewPrefab monsterCouplingPartnerSelectView = null;
	[SerializeField]
	private UISubViewPrefab monsterCouplingDirectionView = null;
	
	[SerializeField]
	private UISubViewPrefab monsterSellView = null;
	
	[SerializeField]
	private UISubViewPrefab monsterBaseSelectSubView = null;
	[SerializeField]
	private UISubViewPrefab monsterPartnerSelectSubView = null;
	[SerializeField]
	private UISubViewPrefab monsterLimitBreakDirectionSubView = null;
	
	
	private HomeTabController homeTabController = null;
	
	private MonsterTopViewController monsterTopController = null;
	private MonsterTeamViewController monsterTeamViewController = null;
	private MonsterTeamOrganizeController monsterTeamOrganizeController = null;
	private MonsterTrainingViewController monsterTrainingViewController = null;
	private MonsterTrainingBaseSelectViewController monsterTrainingBaseSelectViewController = null;
	private MonsterTrainingDirectionViewController monsterTrainingDirectionViewController = null;
	/// <summary>
	/// Holds a MonsterHouseViewController taken from monsterBoxView, even though the field's name
	/// says box.
	/// </summary>
	private MonsterHouseViewController monsterBoxViewController = null;

	private MonsterEvolutionBaseSelectViewController monsterEvolutionBaseSelectViewController = null;
	private MonsterEvolutionDirectionViewController monsterEvolutionDirectionViewController = null;

	private MonsterCouplingFirstSelectViewController monsterCouplingFirstSelectViewController = null;
	private MonsterCouplingPartnerSelectViewController monsterCouplingPartnerSelectViewController = null;
	private MonsterCouplingDirectionViewController monsterCouplingDirectionViewController = null;

	private MonsterSellViewController monsterSellViewController = null;
	
	private MonsterLimitBreakBaseSelectViewController limitBreakBaseSelectViewController;
	private MonsterLimitBreakPartnerSelectViewController limitBreakPartnerSelectViewController;
	private MonsterLimitBreakDirectionViewController limitBreakDirectionViewController;

	protected override void Awake()
	{
		base.Awake();
		
		monsterTopController = monsterTopView.Instance.GetComponent<MonsterTopViewController>();
		monsterTeamViewController = monsterTeamView.Instance.GetComponent<MonsterTeamViewController>();
		monsterTeamOrganizeController = monsterTeamOrganizeView.Instance.GetComponent<MonsterTeamOrganizeController>();
		// The box view is resolved as MonsterHouseViewController, so the prefab instance must
		// carry that component.
		monsterBoxViewController = monsterBoxView.Instance.GetComponent<MonsterHouseViewController>();
		monsterTrainingViewController = monsterTrainingView.Instance.GetComponent<MonsterTrainingViewController>();
		monsterTrainingBaseSelectViewController = monsterTrainingBaseSelectView.Instance.GetComponent<MonsterTrainingBaseSelectViewController>();
		monsterTrainingDirectionViewController = monsterTrainingDirectionView.Instance.GetComponent<MonsterTrainingDirectionViewController>();
		
		monsterEvolutionBaseSelectViewController = monsterEvolutionBaseSelectView.Instance.GetComponent<MonsterEvolutionBaseSelectViewController>();
		monsterEvolutionDirectionViewController  = monsterEvolutionDirectionView.Instance.GetComponent<MonsterEvolutionDirectionViewController>();

		monsterCouplingFirstSelectViewController   = monsterCouplingFirstSelectView.Instance.GetComponent<MonsterCouplingFirstSelectViewController>();
		monsterCouplingPartnerSelectViewController = monsterCouplingPartnerSelectView.Instance.GetComponent<MonsterCouplingPartnerSelectViewController>();
		monsterCouplingDirectionViewController     = monsterCouplingDirectionView.Instance.GetComponent<MonsterCouplingDirectionViewController>();

		monsterSellViewController = monsterSellView.Instance.GetComponent<MonsterSellViewController>();
		
		limitBreakBaseSelectViewController = monsterBaseSelectSubView.Instance.GetComponent<MonsterLimitBreakBaseSelectViewController>();
		limitBreakPartnerSelectViewController = monsterPartnerSelectSubView.Instance.GetComponent<MonsterLimitBreakPartnerSelectViewController>();
		limitBreakDirectionViewController = monsterLimitBreakDirectionSubView.Instance.GetComponent<MonsterLimitBreakDirectionViewController>();

		// The top view gets only the first screen of each flow; later screens are reached through
		// the links set up below.
		monsterTopController.SetMonsterBoxController = monsterBoxViewController;
		monsterTopController.SetMonsterTeamViewController = monsterTeamViewController;
		monsterTopController.SetMonsterTrainingBaseSelectViewController = monsterTrainingBaseSelectViewController;
		monsterTopController.SetMonsterEvolutionBaseSelectViewController = monsterEvolutionBaseSelectViewController;
		monsterTopController.SetMonsterCouplingFirstSelectViewController = monsterCouplingFirstSelectViewController;

		monsterTopController.SetMonsterSellViewController = monsterSellViewController;
		
		monsterTopController.SetMonsterLimitBreakViewController = limitBreakBaseSelectViewController;

		monsterTeamViewController.SetMonsterTeamOrganizeController(monsterTeamOrganizeController);		
		// Passes this controller to the team view.
		monsterTeamViewController.SetMonsterViewController(this);

		monsterTrainingBaseSelectViewController.SetTrainingViewController(monsterTrainingViewController);
		monsterTrainingViewController.SetMonsterTrainingDirectionViewController(monsterTrainingDirectionViewController);

		monsterEvolutionBaseSelectViewController.SetMonsterEvolutionDirectionViewController(monsterEvolutionDirectionViewController);
		
		// The evolution direction view and the box both send info requests here. The box's handler
		// passes true as the last ShowMonsterInfo argument and this one passes false.
		monsterEvolutionDirectionViewController.OpenMonsterInfoTab = OpenMonsterInfoTab;

		monsterCouplingFirstSelectViewController.SetPartnerSelectView(monsterCouplingPartnerSelectViewController);
		monsterCouplingPartnerSelectViewController.SetMonsterCouplingDirectionViewController(monsterCouplingDirectionViewController);
		
		// Every limit break step shares this tab's navigation controller, and each step is linked
		// to the next below.
		limitBreakBaseSelectViewController.SetNavigationController(navigationController);
		limitBreakPartnerSelectViewController.SetNavigationController(navigationController);
		limitBreakDirectionViewController.SetNavigationController(navigationController);
		
		limitBreakBaseSelectViewController.SetPartnerSelectViwe(limitBreakPartnerSelectViewController);
		limitBreakPartnerSelectViewController.SetMonsterLimitBreakDirectionViewController(limitBreakDirectionViewController);
		
		monsterBoxViewController.OpenMonsterInfoTab = OpenMonsterInfoTabFromMonsterBox;

		monsterTeamViewController.SetNavigationController(navigationController);
		
		monsterTrainingViewController.SetNavigationController(navigationController);
		monsterTrainingViewController.SetNavigationController (navigationController);
		monsterTrainingBaseSelectViewController.SetNavigationController(navigationController);
		monsterTrainingDirectionViewController.SetNavigationController(navigationController);


		monsterEvolutionBaseSelectViewController.SetNavigationController(navigationController);
		monsterEvolutionDirectionViewController.SetNavigationController(navigationController);		

		
		monsterCouplingFirstSelectViewController.SetNavigationController(navigationController);
		monsterCouplingPartnerSelectViewController.SetNavigationController(navigationController);
		monsterCouplingDirectionViewController.SetNavigationController(navigationController);		


	}
	
	protected override void Start()
	{
		base.Start();
		// The cast gives null if the tab controller is not a HomeTabController. The info methods
		// below use homeTabController without a check, so they rely on this having run.
		homeTabController = tabController as HomeTabController;
		// Passed here rather than in Awake because homeTabController is only assigned in this
		// method.
		monsterTrainingDirectionViewController.SetHomeTabController(homeTabController);
	}
	
	public override void Show(FinishedShowDelegate finishedEvent, int hashTag = 0)
	{
		base.Show(finishedEvent, hashTag);
		
		// On the first show nothing is active yet, so the top view receives the navigation
		// controller and becomes its root. Later shows call Show on the active view with the same
		// callback and tag, so the tab returns to the screen it was on.
		if (navigationController.ActiveViewController == null)
		{
			monsterTopController.SetNavigationController(navigationController);
			navigationController.SetRoot(monsterTopController, true);
		}
		else
		{
		    navigationController.ActiveViewController.Show(finishedEvent, hashTag);
		}
	}
	
	protected override void ShowUpdate(float deltaTime)
	{
		base.ShowUpdate(deltaTime);
	}
	
	public override void Hide(FinishedHideDelegate finishedEvent, int hashTag = 0)
	{
		base.Hide(finishedEvent, hashTag);
		// Deactivation waits for the active view to finish hiding, so its hide transition still
		// runs.
		navigationController.ActiveViewController.Hide(() =>
       {
            HideFinish();
            gameObject.SetActive(false);
       });
	}
	
	/// <summary>
	/// Overridden with an empty body, so the base HideUpdate does not run while hiding.
	/// </summary>
	protected override void HideUpdate(float deltaTime)
	{

	}
	
	public void OpenMonsterInfoTabFromMonsterBox(MonsterModel monster)
	{
		// The info screen opens from the fade's completion callback, with the monster's inventory
		// ID and level and true as the last argument.
		homeTabController.TitleFadeController.FadeOut(Color.black, 0.125f, () =>
								 {
			homeTabController.ShowMonsterInfo(this, monster.InventoryID, monster.Level, true);
		});
	}

	public void OpenMonsterInfoTab(MonsterModel monster)
	{

		// Same as OpenMonsterInfoTabFromMonsterBox except that ShowMonsterInfo gets false as its
		// last argument.
		homeTabController.TitleFadeController.FadeOut(Color.black, 0.125f, () =>
  		 {
			homeTabController.ShowMonsterInfo(this, monster.InventoryID, monster.Level, false);
		});
	}
}
