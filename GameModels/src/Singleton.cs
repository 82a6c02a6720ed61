using UnityEngine;

public class Singleton<Instance> : MonoBehaviour where Instance : Singleton<Instance> {
    public static Instance instance;
    public bool isPersistant = false;
    /// <summary>
    /// With isPersistant, the first instance is kept and later copies destroy their objects.
    /// Without it, the most recent Awake overwrites instance.
    /// </summary>
    public virtual void Awake() {
        if (isPersistant) {
            ///Make sure this object stay and only 1 will be while changing scenes 
            if (!instance)
                instance = this as Instance;
            //Or Destroy it 
            else
                DestroyObject(this.gameObject);
            DontDestroyOnLoad(this.gameObject);
        } else {
            instance = this as Instance;
        }
    }
}
