/*
 * Gathers and creates the per-NPC components. Init needs Clip already assigned and the NPC's Face
 * and ParamsData available. It attaches a logger, reads the pathfinding, collider and animator
 * components, and sets the path speed. It then instantiates the spot, person spot, body bag and
 * ray from NpcCompsFarm's loaded templates and places them. Destruct only drops references and
 * destroys none of these objects.
 */
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Npc;

public class NpcComps
{
    private NpcBase _npc;

    public Pathfinding.Seeker      SeekerScript;
    public AIPath                  AiPathScript;
    public tk2dBaseSprite          NpcSpot;
    public NpcBodyBag              NpcBodyBag;
    public tk2dTiledSprite         RayToDeadBody;
    public UnityEngine.GameObject  SignAncor; 
    public UnityEngine.CharacterController CharController; 
    public UnityEngine.BoxCollider BoxColliders;
    public tk2dSprite              Face;
    public UnityEngine.GameObject      Clip;
    public int                     InstId;
    public tk2dSpriteAnimator      AnimatorComp;
    public tk2dSpriteAnimation     SpecialAnimation;
    public UnityEngine.GameObject  NpcPersonSpot;

    public void Init(NpcBase npc)
    {
        _npc = npc;
        AddComponents();
    }

    private void AddComponents()
    {
        // InstId is the instance id of the Clip object.
        InstId = Clip.GetInstanceID();

        //adding debug especial script
        _npc.NpcLogger =  Clip.AddComponent<Assets.Scripts.Utilites.Debug.ObjectLogger>();

        SeekerScript = Clip.GetComponent<Pathfinding.Seeker>();
        AiPathScript = Clip.GetComponent<AIPath>();
        Face = Clip.GetChildByName("Face").GetComponent<tk2dSprite>();
        // The animator comes from the NPC's own Face, not from the Face field assigned just above.
        AnimatorComp = _npc.Face.gameObject.GetComponent<tk2dSpriteAnimator>();
        CharController = Clip.GetComponent<UnityEngine.CharacterController>();

        BoxColliders = Clip.gameObject.GetComponent<UnityEngine.BoxCollider>();

        //дефолтная скорость сразу же передается в компонент полета...
        AiPathScript.Speed = _npc.ParamsData.GetNormalSpeed();

        SignAncor = _npc.Face.gameObject.GetChildByName("SignAncor");
        // Each NPC gets its own copy; the first access to NpcCompsFarm.Instance loads the
        // templates.
        NpcSpot = UnityEngine.Object.Instantiate(NpcCompsFarm.Instance.NpcSpot) as tk2dBaseSprite;
        NpcBodyBag = UnityEngine.Object.Instantiate(NpcCompsFarm.Instance.NpcBodyBag) as NpcBodyBag;

        NpcPersonSpot = UnityEngine.Object.Instantiate(NpcCompsFarm.Instance.NpcPersonSpot) as UnityEngine.GameObject;  
        
        RayToDeadBody = UnityEngine.Object.Instantiate(NpcCompsFarm.Instance.RayToDeadBody) as tk2dTiledSprite; 

        Positioning();
    }

    private void Positioning()
    {
        // The spot is tinted opaque red.
        NpcSpot.color = new UnityEngine.Color32(255,0,0,255);
        NpcSpot.gameObject.SetActive(false);
        // All four pieces start inactive, and each is tied to SignAncor before its Z and Y offsets
        // are set.
        SignAncor.SetParent(NpcSpot.gameObject, true);
        NpcSpot.gameObject.SetZ(3.0005F, true);
        NpcSpot.gameObject.SetY(-32F, true);

        NpcPersonSpot.gameObject.SetActive(false);
        SignAncor.SetParent(NpcPersonSpot, true);
        NpcPersonSpot.SetZ(3.0005F, true);
        NpcPersonSpot.SetY(-32F, true);

        SignAncor.SetParent(NpcBodyBag.gameObject, true);
        // The bag's z is 0 here; CoverFace later sets each bag layer's z from the face position.
        NpcBodyBag.gameObject.SetZ(0f, true);
        NpcBodyBag.gameObject.SetY(-32F, true);
        NpcBodyBag.gameObject.SetActive(false);

        RayToDeadBody.gameObject.SetActive(false);

        SignAncor.SetParent(RayToDeadBody.gameObject, true);
        // The ray sits at z 0.001 and 5 units down, compared with the -32 offset of the spots and
        // the bag.
        RayToDeadBody.gameObject.SetZ(0.001F, true);
        RayToDeadBody.gameObject.SetY(-5F, true);
    }

    public void Destruct()
    {
        _npc = null;
        SeekerScript = null;
        AiPathScript = null;

        NpcSpot = null;
        RayToDeadBody = null;

        Clip = null;
        AnimatorComp = null;
        NpcBodyBag = null;
        SpecialAnimation = null;
        SignAncor = null;
        CharController = null;
        BoxColliders = null;
    }
}
