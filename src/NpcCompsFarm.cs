/*
 * Lazily loaded holder of NPC prefab templates. The instance exists from type initialization, but
 * the first Instance access runs Init, which loads each asset through GOManager.Load and keeps the
 * needed component. NpcComps instantiates copies from these templates.
 */
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Npc;

public class NpcCompsFarm
{
    private static readonly NpcCompsFarm _instance = new NpcCompsFarm();
    private static bool _isInit;

    public NpcBodyBag     	NpcBodyBag;
    public UnityEngine.GameObject NpcGarbage;
    public tk2dBaseSprite 	NpcSpot;
    public UnityEngine.GameObject NpcPersonSpot;
    public tk2dTiledSprite 	   RayToDeadBody;
    public PlayerPoints    	 PlayerPoints;

    public static NpcCompsFarm Instance
    {
        get
        {
            if (_isInit == false)
            {
                Init();
            }

            return _instance;
        }
    }

    private static void Init()
    {
        _instance.NpcBodyBag = Assets.Scripts.Core.GameObjectManager.GOManager.Load("Stuff/BodyBag").GetComponent<NpcBodyBag>();
        _instance.PlayerPoints = Assets.Scripts.Core.GameObjectManager.GOManager.Load("Gui/PlayerPointsSign").GetComponent<PlayerPoints>();
        _instance.NpcSpot = Assets.Scripts.Core.GameObjectManager.GOManager.Load("Stuff/NpcSpot").GetComponent<tk2dBaseSprite>();
        // Kept as a plain GameObject, unlike the other loaded templates, which store a component.
        _instance.NpcPersonSpot = Assets.Scripts.Core.GameObjectManager.GOManager.Load("Stuff/NpcPersonSpot");
        _instance.RayToDeadBody = Assets.Scripts.Core.GameObjectManager.GOManager.Load("Stuff/RayToDeadBody").GetComponent<tk2dTiledSprite>();
        // Set only after every load succeeds, so an exception during loading makes the next
        // Instance access run Init again.
        _isInit = true;
    }
}
