/*
 * Forces a managed garbage collection every few seconds of real time from a Unity component. Awake
 * stamps the start time and enables updates only for a positive interval; Update calls Collect
 * once that much time has passed, and Collect restamps the time, so a manual call also delays the
 * next run.
 */
using System;

using UnityEngine;


public class GarbageCollector : MonoBehaviour {


    //-----------
    //public
    //-----------

    public static GarbageCollector _instance;


    public float _interval = 5.0f;

    public float interval {
        get {
            return _interval;
        }
        set {
            _interval = value;
            // Setting zero or less disables the component, which stops Update and halts scheduled
            // collection.
            enabled = (_interval > 0.0f) ? true : false;
        }
    }
    

    public static GarbageCollector instance {
        get {
            return _instance;
        }
    }



    public float lastUpdatedTime {
        get {
            return _lastTime;
        }
    }



    //-----------
    //protected
    //-----------

    protected float _lastTime;



    //-----------
    //function
    //-----------
    void Awake() {
        // Each Awake overwrites this, so the last instance to awaken is the one returned.
        _instance = this;
        _lastTime = Time.realtimeSinceStartup;
        enabled = (interval > 0.0f) ? true : false;
    }


    void Update() {
        if (Time.realtimeSinceStartup > (_lastTime + _interval) ) {
            print("[GC] : Collect");
            Collect();
        }
    }


    public void Collect() {
        GC.Collect();  
        _lastTime = Time.realtimeSinceStartup;
    }



}
