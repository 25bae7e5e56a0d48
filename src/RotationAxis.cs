/*
 * Turns a kinematic body into a motor that spins its bound child. Start binds the first child if
 * there is one. Binding makes this body dynamic, strips Rigidbody2D components from the child and
 * its descendants so they move with this body, and adds an ElectricTrigger under the child.
 * FixedUpdate then sets the angular velocity while the inherited isOn and isRuning are both true,
 * and the AxisCtrl event instead connects a HingeJoint2D to the first child's Rigidbody2D.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class RotationAxis : ElectricBase, IJoint{
    public Transform target { get;private set; }
    [SerializeField]
    private float force = 30;

    [SerializeField] private int dir = 1;
    Rigidbody2D rig;
    protected override void Awake()
    {
        base.Awake();
        // Registered here and removed in OnDestroy, so the event never reaches a destroyed
        // instance.
        Singleton<EventManager>.Instance.AddListenEvent(EventsType.AxisCtrl,SetConnectedBody);
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
        Singleton<EventManager>.Instance.RemoveListenEvent(EventsType.AxisCtrl,SetConnectedBody);
    }

    bool isDebug;
    void Start () {
        rig = this.GetComponent<Rigidbody2D>();
        rig.bodyType = RigidbodyType2D.Kinematic;
        Init();

        // In the scene named Game121, the ElectricTrigger object found under this one is switched
        // off.
        if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals("Game121"))
        {
            var electricTrigger = this.gameObject.Find<GameObject>("ElectricTrigger");
            print(electricTrigger.name);
            electricTrigger.SetActive(false);
        }
    }
    

    void FixedUpdate()
    {
        if (isOn == false || isRuning == false)
        {
            rig.velocity = Vector3.zero;
            rig.angularVelocity = 0;
            return;
        }
        // Linear velocity is zeroed each step so the body turns in place. Angular velocity is in
        // degrees per second, so force 30 and dir 1 give -90, which is clockwise.
        rig.velocity = Vector3.zero;
        rig.angularVelocity = -(force)* dir*3;
    }

    void Init()
    {
        if (transform.childCount > 0)
        {
            Binding(transform.GetChild(0));
        }
    }

    public void Binding(GameObject other)
    {
        //如果有连接体了，就不能在绑定  -- 为了再接不同模型
        if (transform.childCount == 0)
        {
            Binding(other.transform);
        }
    }

    void Binding(Transform other)
    {
        // A child without a Rigidbody2D is left in place unbound, and target stays unset.
        Rigidbody2D otherRig = other.GetComponent<Rigidbody2D>();
        if (otherRig)
        {
            target = other;
            other.transform.SetParent(transform);
            rig.useAutoMass = true;
            rig.bodyType = RigidbodyType2D.Dynamic;
            rig.interpolation = RigidbodyInterpolation2D.Interpolate;

            var arr = otherRig.gameObject.GetComponentsInChildren<Rigidbody2D>();

            foreach (var item in arr)
            {
                Destroy(item);
            }
            

            

            var go = new GameObject("ElectricTrigger");
            go.AddComponent<ElectricTrigger>();
            go.transform.SetParent(other.transform);
        }
    }

    public void SetConnectedBody()
    {
        if (transform.childCount > 0)
        {
            Rigidbody2D rig = transform.GetChild(0).gameObject.GetComponent<Rigidbody2D>();
            if (rig)
            {
                HingeJoint2D hingeJoint = GetComponent<HingeJoint2D>();
                hingeJoint.connectedBody = rig;
                hingeJoint.connectedAnchor = Vector2.zero;
            }
        }
    }
}
