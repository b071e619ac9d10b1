// Stand-in for iTween: ShakePosition jolts the object about its position for the given time, puts it back, then sends its "oncomplete" message; draws nothing.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    static readonly System.Random s_random = new System.Random();

    Vector3 _amount, _origin;
    float _time = 1f, _elapsed;
    bool _isLocal;
    string _onComplete;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    /// <summary>Uses "amount" (Vector3), "time" (seconds, default 1), "islocal" (default false) and "oncomplete" (a message sent to target).</summary>
    public static void ShakePosition(GameObject target, Hashtable args)
    {
        iTween shake = target.AddComponent<iTween>();
        if (args.ContainsKey("amount")) shake._amount = (Vector3)args["amount"];
        if (args.ContainsKey("time")) shake._time = System.Convert.ToSingle(args["time"]);
        if (args.ContainsKey("islocal")) shake._isLocal = (bool)args["islocal"];
        shake._onComplete = args["oncomplete"] as string;
        shake._origin = shake._isLocal ? target.transform.localPosition : target.transform.position;
    }

    void Update()
    {
        _elapsed += Time.deltaTime;
        Vector3 position = _origin;
        if (_elapsed < _time)
        {
            float fade = 1f - _elapsed / _time;
            position += new Vector3(Jolt(_amount.x), Jolt(_amount.y), Jolt(_amount.z)) * fade;
        }
        if (_isLocal) transform.localPosition = position; else transform.position = position;
        if (_elapsed < _time) return;
        Destroy(this);
        if (_onComplete != null) gameObject.SendMessage(_onComplete, SendMessageOptions.DontRequireReceiver);
    }

    static float Jolt(float amount) { return amount * (float)(s_random.NextDouble() * 2 - 1); }
}
