/*
 * Runs a lap race. Awake hides markers and checkpoints, first swapping in lowQmat when
 * GameManager.lowQ is set; InitTrack resets counters and shows the first checkpoint and all
 * markers. NextCheckPoint and UpdateLap move the one visible checkpoint and the minimap blip
 * along, and PlacePlayerCar ends the race with a marker bonus.
 */
using UnityEngine;
[System.Serializable]
public class TrackManager : MonoBehaviour {
	public static TrackManager instance;
	public int currentLap;
	public WayPoint startWP;
	public Transform[] checkPoints;
	public MiniMap miniMap;
	/// <summary>
	/// Static count of checkpoints, set in InitTrack and compared with the 1-based index in
	/// NextCheckPoint.
	/// </summary>
	public static int totalCP;
	public Transform halo1;
	/// <summary>
	/// Starts at 1 and rises by one per PlaceAICar call; PlacePlayerCar sets it to 0 when
	/// RaceManager.chicken is true.
	/// </summary>
	public int playerPlace;
	public GameObject[] proMarkers;
	public int markerCount;
	public int markerHitCount;
	public Renderer borderMarkers;
	public Material lowQmat;
	public TrackManager ( ) {
		currentLap = 1;
		playerPlace = 1;
	}
	public virtual void Awake ( ) {
		// Makes the start waypoint register itself as the static WayPoint.start.
		startWP.SendMessage("ResetStart");
		if (GameManager.instance.lowQ) {
			borderMarkers.material = lowQmat;
			Transform iRing = transform.Find("iRing");
			Renderer iRingRenderer = (Renderer)iRing.GetComponent(typeof(Renderer));
			iRingRenderer.material = lowQmat;
			Transform oRing = transform.Find("oRing");
			Renderer oRingRenderer = (Renderer)oRing.GetComponent(typeof(Renderer));
			oRingRenderer.material = lowQmat;
			{
				int i = 0;
				for (; i < proMarkers.Length; i++) {
					var mark = proMarkers[i];
					Renderer markerRenderer = (Renderer)mark.GetComponentInChildren(typeof(Renderer));
					markerRenderer.material = lowQmat;
					mark.SetActiveRecursively(false);
				}
			}
			{
				int i = 0;
				for (; i < checkPoints.Length; i++) {
					var cp = checkPoints[i];
					Renderer cpRenderer = (Renderer)cp.gameObject.GetComponentInChildren(typeof(Renderer));
					cpRenderer.material = lowQmat;
					cp.gameObject.SetActiveRecursively(false);
				}
			}
		}
		else {
			{
				int i = 0;
				for (; i < proMarkers.Length; i++) {
					var mark = proMarkers[i];
					mark.SetActiveRecursively(false);
				}
			}
			{
				int i = 0;
				for (; i < checkPoints.Length; i++) {
					var cp = checkPoints[i];
					cp.gameObject.SetActiveRecursively(false);
				}
			}
		}
	}
	public virtual void InitTrack ( ) {
		markerCount = (proMarkers).Length;
		markerHitCount = 0;
		ResetMarkers();
		SetMarkerCount();
		currentLap = 1;
		playerPlace = 1;
		totalCP = (checkPoints).Length;
		RaceGateSwitch(true);
		{
			int i = 0;
			for (; i < checkPoints.Length; i++) {
				var cp = checkPoints[i];
				cp.gameObject.SetActiveRecursively(false);
			}
		}
		// Only the first checkpoint is active at race start; NextCheckPoint reveals the rest one
		// at a time.
		checkPoints[0].gameObject.SetActiveRecursively(true);
		GameObject minimapObj = GameObject.Find("/MiniMap/MiniMapAI");
		miniMap = (MiniMap)minimapObj.GetComponent(typeof(MiniMap));
		miniMap.SetCheckPointBlip(checkPoints[0]);
		{
			int i = 0;
			for (; i < proMarkers.Length; i++) {
				var mark = proMarkers[i];
				mark.SetActiveRecursively(true);
			}
		}
	}
	public virtual void Update ( ) {
		halo1.Rotate(0f, 0f, -20 * Time.deltaTime);
	}
	public virtual void NextCheckPoint ( int currentCP  ) {
		// currentCP is 1-based: passing checkpoint 1 hides index 0 and shows index 1. After the
		// last one (currentCP == totalCP) none is shown and the blip points at this object's own
		// transform.
		checkPoints[currentCP - 1].gameObject.SetActiveRecursively(false);
		if (currentCP != totalCP) {
			checkPoints[currentCP].gameObject.SetActiveRecursively(true);
			miniMap.SetCheckPointBlip(checkPoints[currentCP]);
		}
		else miniMap.SetCheckPointBlip(transform);
	}
	public virtual void UpdateLap ( ) {
		currentLap++;
		// DisplayLap runs as a coroutine on the RaceManager object.
		RaceManager.instance.StartCoroutine(RaceManager.instance.DisplayLap(currentLap));
		RaceManager.instance.TimerSetLap(currentLap);
		checkPoints[0].gameObject.SetActiveRecursively(true);
		miniMap.SetCheckPointBlip(checkPoints[0]);
	}
	public virtual void SetMarkerCount ( ) {
		RaceManager.instance.SetMarkerGUI(markerCount, markerHitCount);
	}
	public virtual void MarkerHit ( ) {
		markerHitCount++;
		RaceManager.instance.UpdateMarkerGUI(markerHitCount);
	}
	public virtual void ResetMarkers ( ) {
		{
			int i = 0;
			for (; i < proMarkers.Length; i++) {
				var mark = proMarkers[i];
				mark.SetActiveRecursively(true);
			}
		}
	}
	public virtual void RaceGateSwitch ( bool state  ) {
		// Turning this object's collider on or off switches the OnTriggerEnter gate.
		collider.enabled = state;
	}
	public virtual void PlacePlayerCar ( ) {
		RaceManager.instance.TimerStop();
		if (RaceManager.instance.chicken) playerPlace = 0;
		// Hitting every marker doubles the bonus: 4 of 4 gives 4*500*2 = 4000, 3 of 4 gives 3*500
		// = 1500. With no markers, 0 == 0 takes this branch with a bonus of 0.
		if (markerHitCount == markerCount) {
			int bonus = markerCount * 500 * 2;
			RaceManager.instance.markerAll = true;
			RaceManager.instance.StartCoroutine(RaceManager.instance.EndRace(playerPlace, bonus));
		}
		else {
			int bonus = markerHitCount * 500;
			RaceManager.instance.StartCoroutine(RaceManager.instance.EndRace(playerPlace, bonus));
		}
	}
	public virtual void PlaceAICar ( ) {
		playerPlace++;
	}
	public virtual void OnTriggerEnter ( Collider other  ) {
		// Objects that have no TrackStatus method are skipped without error.
		other.SendMessage("TrackStatus", SendMessageOptions.DontRequireReceiver);
	}
	public virtual void Main () {
		instance = (TrackManager)Object.FindObjectOfType(typeof(TrackManager));
		if (instance == null) Debug.Log("Could not locate an TrackManager object. You have to have exactly one TrackManager in the scene.");
	}
}
