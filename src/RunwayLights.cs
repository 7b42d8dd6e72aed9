/*
 * Builds runway lights as child objects of this transform: left and right edge rows, a centre
 * line, and at each end a green bar, two yellow bars and five red pairs, plus a row of blink
 * markers beyond each end. A repeating 0.1 s timer drives StartingLights, which can clear or
 * rebuild the layout from inspector flags and, outside edit mode, builds it once after an Aircraft
 * is found. That build passes the blink positions and the two large blink objects to an added
 * RunwayManager and adds CombineChildren. 0.1 s later, startManager removes CombineChildren,
 * starts the manager and stops this component. makeLights must run before the far-end builders,
 * because they read the z of the last left edge light.
 */
using UnityEngine;

public class RunwayLights : MonoBehaviour {

    GameObject aircraft;
    public GameObject cameras;
    /// <summary>
    /// Arrays have fixed sizes of 100 or 50 slots, and the builders write into them by index, so
    /// the counts used below must stay within these lengths.
    /// </summary>
    GameObject[] listLeft = new GameObject[100];
    GameObject[] listRight = new GameObject[100];
    GameObject[] listCenter = new GameObject[100];
    GameObject[] listLandingLights = new GameObject[100];    
	/// <summary>
	/// The two blink arrays hold 50 entries each, so a blinkLightQtde above 50 throws
	/// IndexOutOfRangeException in the blink builders and in the manager loop.
	/// </summary>
	GameObject[] listBlinkLight = new GameObject[50];
	GameObject[] listBlinkTakeoffLight = new GameObject[50];
	GameObject[] listTakeoffLights = new GameObject[100];
	public int maxLightsLeftRight  = 100;
    public int maxLightsCenter = 100;

    public float distanceLeftRight = 15;
    public float distanceCenter = 20;
    public float distanceFromCenter = 20;

    float minScale = 3;
    float maxScale = 6;
	public float maximumScale = 6;
	public int blinkLightQtde = 20;
	/// <summary>
	/// Sets the green bar count and, halved, the count for the outer yellow bar. With 20, each end
	/// fills 20 + 6 + 10 + 10 = 46 of the 100 slots in its list.
	/// </summary>
	int qtdeGreenLights = 20;

    float distance = 99999;

    public GameObject light;
    public GameObject lightGreen;
    public GameObject lightBlink;
	public GameObject lightRed;

	public bool recreate;
	/// <summary>
	/// Local height given to every light. Nothing in this class assigns it, so every light sits at
	/// local y = 0.
	/// </summary>
	float posY;
	float minimumPosY;
	float maximumPosY;
	/// <summary>
	/// Stays 0 until the first runtime build, then becomes 1, so that build happens only once.
	/// </summary>
	int ctd;
	public bool createInEditMode;
	public bool eraseInEditMode;
	/// <summary>
	/// 0 creates every light. 1 and 2 replace lights with empty GameObjects by index modulo; the
	/// empty objects keep their slot and position but have no renderer.
	/// </summary>
	int quality;
	GameObject blinkLight;
	GameObject blinkTakeOffLight;
	RunwayManager manager;
	
    public bool inEditMode = true;

    void Start()
    {
        ctd = 0;
        // Core count sets the level of detail: more than 2 cores gives quality 0, exactly 2 gives
        // 1, and fewer gives 2.
        if (SystemInfo.processorCount > 2)
        {
            quality = 0;
        }
        else if (SystemInfo.processorCount == 2)
        {
            quality = 1;
        }
		else{
			quality = 2;
		}

		// Runs StartingLights every 0.1 s, starting after 0.1 s, until startManager cancels it.
		// While inEditMode is true, each tick only handles the erase and create flags.
		InvokeRepeating ("StartingLights", 0.1f, 0.1f);
    }

    /// <summary>
    /// Sets g's scale and its local y, and keeps its local x and z unchanged.
    /// </summary>
    private void  updateGameobject(GameObject g, Vector3 newScale, float posY){
		
			g.transform.localScale = newScale;
			Vector3 pos = g.transform.localPosition;
			pos.y = posY;
			g.transform.localPosition = pos;
		
	}
	
	/// <summary>
	/// Runs once, 0.1 s after the runtime build. CancelInvoke is what stops StartingLights, because
	/// disabling a MonoBehaviour does not stop its InvokeRepeating.
	/// </summary>
	private void startManager(){
		CombineChildren cc = this.gameObject.GetComponent<CombineChildren> ();
		if (cc != null) {
		Destroy (this.gameObject.GetComponent<CombineChildren>());
		}

		manager.startSearchForMeshes();
		this.gameObject.GetComponent<RunwayLights> ().enabled = false;
		CancelInvoke ("StartingLights");

	}

    /// <summary>
    /// Handles three steps in this order: the erase flag, the create flag, and then, outside edit
    /// mode, the one-time runtime build. Erase is checked first, so if both flags are set the tick
    /// still ends with a fresh layout.
    /// </summary>
    private void StartingLights()
    {
		

		if (eraseInEditMode) {
			eraseInEditMode = false;
			destroyAllData();


		}

		if (createInEditMode) {
			// In the create path the cameras object stands in for the aircraft, and distance is
			// measured from this transform's parent to it.
			aircraft = cameras;
			distance = Vector3.Distance (this.transform.parent.position,aircraft.transform.position);
			createInEditMode = false;
			// Clearing first means that repeated create requests do not stack duplicate lights.
			// makeLights comes first because makeTakeoffLights and makeBlinkTakeoffLight read
			// listLeft.
			destroyAllData();
			makeLights();
			makeLandingLights();
			makeTakeoffLights ();
			makeBlinkLight ();
			makeBlinkTakeoffLight ();

			reescaleAndReposition();
		}

		if (inEditMode) {
			return;
		}

        // Until an Aircraft exists, each tick only searches and returns, so the build happens on
        // the tick after one is found.
        if (aircraft == null)
        {
			Aircraft a = FindObjectOfType<Aircraft>();
			if(a!= null){
				aircraft = a.gameObject;
			}
            return;
        }



        // Makes recreate a one-shot: it is true on the first tick that reaches this line and false
        // on every later one.
        recreate = ctd == 0;
		ctd = 1;
		if (recreate) {
			recreate = false;
			destroyAllData ();
			makeLights();
			makeLandingLights();
			makeTakeoffLights ();
			makeBlinkLight ();
			makeBlinkTakeoffLight ();

			// The manager is added only after all lights exist, because the loop below reads
			// positions from indices 0 to blinkLightQtde - 1 of both blink arrays, which the blink
			// builders have just filled.
			manager = this.gameObject.AddComponent<RunwayManager> ();
			manager.Init();

			for(int i = 0; i<this.blinkLightQtde; i++){
				manager.addBlinkLight(listBlinkLight[i].transform.position);
				manager.addBlinkLightTakeoff(listBlinkTakeoffLight[i].transform.position);
			}

			manager.blinkLight = this.blinkLight;
			manager.blinkTakeOffLight = this.blinkTakeOffLight;

			// CombineChildren is added after every light is parented. startManager is delayed by
			// 0.1 s, so it runs on a later tick than this build.
			CombineChildren cc = this.gameObject.AddComponent<CombineChildren> ();
			cc.destroyAfterOptimized = true;
			Invoke ("startManager",0.1f);

		}

        reescaleAndReposition();
    }

    void reescaleAndReposition()
    {
	}

	/// <summary>
	/// Places blinkLightQtde markers on x = 0 past the far end, starting 2d beyond the last left
	/// edge light and stepping outward by d = distanceLeftRight / 5. With defaults, d = 3 and the
	/// last z = 99 × 15 = 1485, so the markers run from 1491 to 1548 and blinkTakeOffLight sits one
	/// step further at 1551. maxLightsLeftRight must be at least 1.
	/// </summary>
	void makeBlinkTakeoffLight(){
		GameObject lastLeftLight = listLeft [maxLightsLeftRight - 1];

		
		
		float d = distanceLeftRight/5;
		Vector3 originalScale = new Vector3 (6, 2, 1);
		Vector3 newPosition = new Vector3 (0, posY, lastLeftLight.transform.localPosition.z + d*2);
		
		for (int i = 0; i < blinkLightQtde; i++) {
			GameObject temp = Instantiate(lightBlink, Vector3.zero, transform.rotation) as GameObject;
			temp.transform.parent = transform;
			temp.layer = transform.gameObject.layer;
			temp.transform.localPosition = newPosition;
			temp.transform.localScale = originalScale;
			temp.isStatic = false;
			this.listBlinkTakeoffLight[i] = temp;
			newPosition.z  = newPosition.z +d;
		}
		
		// The large marker is positioned as a child and then moved under this object's parent.
		// Assigning transform.parent keeps its world position, so it stays in place but is no
		// longer a child of this object.
		this.blinkTakeOffLight =  Instantiate(lightBlink, Vector3.zero, transform.rotation) as GameObject;
		this.blinkTakeOffLight.isStatic = false;
		this.blinkTakeOffLight.transform.parent = transform;
		this.blinkTakeOffLight.layer = transform.gameObject.layer;
		this.blinkTakeOffLight.transform.localPosition = newPosition;
		this.blinkTakeOffLight.transform.localScale = new Vector3(6,6,1);
		this.blinkTakeOffLight.transform.parent = transform.parent;
	}

	/// <summary>
	/// Mirror of makeBlinkTakeoffLight at the near end: markers start at z = -2d and step backward
	/// by d. With d = 3 and 20 markers they span -6 to -63, and blinkLight lands at -66.
	/// </summary>
	void makeBlinkLight(){
		


		float d = distanceLeftRight/5;
		Vector3 originalScale = new Vector3 (6, 2, 1);

		Vector3 newPosition = new Vector3 (0, posY, -d*2);
		
		for (int i = 0; i < blinkLightQtde; i++) {
			GameObject temp = Instantiate(lightBlink, Vector3.zero, transform.rotation) as GameObject;
			temp.isStatic = false;
			
			temp.transform.parent = transform;
			temp.layer = transform.gameObject.layer;
			temp.transform.localPosition = newPosition;
			temp.transform.localScale = originalScale;
			this.listBlinkLight[i] = temp;
			
			
			newPosition.z  = newPosition.z -d;
		}
		
		this.blinkLight =  Instantiate(lightBlink, Vector3.zero, transform.rotation) as GameObject;
		this.blinkLight.isStatic = false;
		this.blinkLight.transform.parent = transform;
		this.blinkLight.layer = transform.gameObject.layer;
		this.blinkLight.transform.localPosition = newPosition;
		this.blinkLight.transform.localScale =  new Vector3(6,6,1);
		this.blinkLight.transform.parent = transform.parent;
	}

	/// <summary>
	/// Builds the far-end pattern in listTakeoffLights at and beyond the last left edge light's z.
	/// With defaults the index ranges are 0–19 green, 20–25 first yellow bar, 26–35 second yellow
	/// bar and 36–45 red pairs.
	/// </summary>
	void makeTakeoffLights()
	{
		int limitGreen = qtdeGreenLights;
		// Evaluates left to right: (20 × 2) / 20 × 2 = 2 × 2 = 4 with defaults.
		float d = (distanceFromCenter*2)/ limitGreen*2;

		
		int lights = 0;
		
		GameObject lastLeftLight = listLeft [maxLightsLeftRight - 1];
		
		Vector3 newPosition = new Vector3(-d*(limitGreen/2) + d/2, posY, lastLeftLight.transform.localPosition.z);
		Vector3 originalScale = new Vector3 (minScale, minScale, 1);
		for (int i = 0; i < limitGreen; i++) {

			if(i < limitGreen/2){
				// The first half of the row extends outward to the left of the left edge line and
				// the second half to the right. With d = 4 that gives x = -24 … -60 and 24 … 60.
				// The starting position set above is overwritten on every pass; z stays at the far
				// end of the runway.
				newPosition = new Vector3(-distanceFromCenter - d*i - d, posY,lastLeftLight.transform.localPosition.z);
			}else{
				newPosition = new Vector3(distanceFromCenter + d*(i - limitGreen/2) + d, posY,lastLeftLight.transform.localPosition.z);
			}
			GameObject temp = null;
			// Thinning here keys on the loop index: quality 1 keeps even i and quality 2 keeps
			// multiples of 3, and the rest become empty objects.
			if(quality == 0){
				temp = Instantiate(lightGreen, Vector3.zero, transform.rotation) as GameObject;
				temp.name = "landing " + i;
			}else if(quality == 1){
				temp = i%2 != 0 ? new GameObject("Empty landing "+i) : Instantiate(lightGreen, Vector3.zero, transform.rotation) as GameObject;
			}else{
				temp = i%3 != 0 ? new GameObject("Empty landing "+i) : Instantiate(lightGreen, Vector3.zero, transform.rotation) as GameObject;
			} 

			
			temp.isStatic = false;
			temp.transform.parent = transform;
			temp.layer = transform.gameObject.layer;
			temp.transform.localPosition = newPosition;
			temp.transform.localScale = originalScale;
			this.listTakeoffLights[i] = temp;
			
			
			newPosition.x = newPosition.x + d;
			lights++;
		}	
		
		
		int limitYellow = 6;
		// First yellow bar: six lights spaced d = 20 / 6 ≈ 3.33, at z = 1485 + 0.75 × 20 = 1500
		// with defaults.
		d = (distanceFromCenter )/ limitYellow;
		
		
		newPosition = new Vector3(-d*(limitYellow/2) - d/4, posY, lastLeftLight.transform.localPosition.z + distanceCenter*0.75f);
		for (int i = limitGreen; i < limitGreen+limitYellow; i++) {
			GameObject temp = null;
			if(quality == 0){
				temp = Instantiate(light, Vector3.zero, transform.rotation) as GameObject;
				temp.name = "landing " + i;
			}else if(quality == 1){
				temp = i%2 != 0 ? new GameObject("Empty landing "+i) : Instantiate(light, Vector3.zero, transform.rotation) as GameObject;
			}else{
				temp = i%3 != 0 ? new GameObject("Empty landing "+i) : Instantiate(light, Vector3.zero, transform.rotation) as GameObject;
			} 
			temp.isStatic = false;
			temp.transform.parent = transform;
			temp.layer = transform.gameObject.layer;
			temp.transform.localPosition = newPosition;
			temp.transform.localScale = originalScale;
			this.listTakeoffLights[i] = temp;
			
			// After the third light an extra 1.5d is added, which makes the bar symmetric about x
			// = 0: x ≈ -10.83, -7.5, -4.17, then 4.17, 7.5, 10.83.
			if(i - limitGreen == limitYellow/2 -1){
				newPosition.x = newPosition.x + (d + d/2);
			}
			newPosition.x = newPosition.x + d;
			lights++;
			
		}
		
		

		
		int yellowLimit = qtdeGreenLights/2;
		// Second yellow bar: yellowLimit = 10 and d = 30 / 10 = 3, at z = 1485 + 25 = 1510 with
		// defaults.
		d = (distanceFromCenter *1.5f)/ yellowLimit;
		
		
		newPosition = new Vector3(-d*(yellowLimit/2) - d/4, posY, lastLeftLight.transform.localPosition.z + distanceCenter*1.25f);
		for (int i = limitGreen+limitYellow; i < limitGreen+limitYellow+yellowLimit; i++) {
			GameObject temp = null;
			if(quality == 0){
				temp = Instantiate(light, Vector3.zero, transform.rotation) as GameObject;
				temp.name = "landing " + i;
			}else if(quality == 1){
				temp = i%2 != 0 ? new GameObject("Empty landing "+i) : Instantiate(light, Vector3.zero, transform.rotation) as GameObject;
			}else{
				temp = i%3 != 0 ? new GameObject("Empty landing "+i) : Instantiate(light, Vector3.zero, transform.rotation) as GameObject;
			} 
			temp.isStatic = false;
			temp.transform.parent = transform;
			temp.layer = transform.gameObject.layer;
			temp.transform.localPosition = newPosition;
			temp.transform.localScale = originalScale;
			this.listTakeoffLights[i] = temp;
			
			// The same centre gap, after the fifth light, gives x = -15.75, -12.75, -9.75, -6.75,
			// -3.75 and then the mirror values up to 15.75.
			if(i - limitGreen - limitYellow == yellowLimit/2 -1){
				newPosition.x = newPosition.x + (d + d/2);
			}
			newPosition.x = newPosition.x + d;
			lights++;
			
		}

		// Red pairs sit on the edge lines at x = ±distanceFromCenter, from z = last + d to last +
		// 5d (1488 to 1500 with d = 3). They are stored at the running lights index, 36–45 with
		// defaults. Thinning uses i, so quality 1 keeps pairs 0, 2 and 4.
		int limitRed = 5;
		
		newPosition = new Vector3(0, posY, lastLeftLight.transform.localPosition.z);
		
		d = distanceLeftRight/5;
		int count = 1;
		for (int i = 0; i < limitRed; i++) {
			newPosition.z  = lastLeftLight.transform.localPosition.z + count*d;
			count++;	
			Vector3 positionLeft = new Vector3(-distanceFromCenter, newPosition.y, newPosition.z);
			Vector3 positionRight = new Vector3(distanceFromCenter, newPosition.y, newPosition.z);
			
			GameObject tempLeft = null;
			if(quality == 0){
				tempLeft = Instantiate(lightRed, Vector3.zero, transform.rotation) as GameObject;
				tempLeft.name = "left " + i;
			}else if(quality == 1){
				tempLeft = i%2 != 0 ? new GameObject("Empty left "+i) : Instantiate(lightRed, Vector3.zero, transform.rotation) as GameObject;
			}else{
				tempLeft = i%3 != 0 ? new GameObject("Empty left "+i) : Instantiate(lightRed, Vector3.zero, transform.rotation) as GameObject;
			} 
			tempLeft.isStatic = false;
			tempLeft.transform.parent = transform;
			tempLeft.layer = transform.gameObject.layer;
			tempLeft.transform.localPosition = positionLeft;
			tempLeft.transform.localScale = originalScale;
			this.listTakeoffLights[lights] = tempLeft;
			lights++;

			GameObject tempRight = null;
			if(quality == 0){
				tempRight = Instantiate(lightRed, Vector3.zero, transform.rotation) as GameObject;
				tempRight.name = "right " + i;
			}else if(quality == 1){
				tempRight = i%2 != 0 ? new GameObject("Empty right "+i) : Instantiate(lightRed, Vector3.zero, transform.rotation) as GameObject;
			}else{
				tempRight = i%3 != 0 ? new GameObject("Empty right "+i) : Instantiate(lightRed, Vector3.zero, transform.rotation) as GameObject;
			} 
			tempRight.isStatic = false;
			tempRight.transform.parent = transform;
			tempRight.layer = transform.gameObject.layer;
			tempRight.transform.localPosition = positionRight;
			tempRight.transform.localScale = originalScale;
			this.listTakeoffLights[lights] = tempRight;
			lights++;
		}	
	}

    /// <summary>
    /// Same pattern as makeTakeoffLights, reflected to the near end. The green bar is at z = 0, the
    /// yellow bars at -0.75 and -1.25 × distanceCenter (-15 and -25 with defaults), and the red
    /// pairs at z = -d to -5d. Entries go into listLandingLights with the same index ranges. It
    /// reads no other list, so its place in the build order does not matter.
    /// </summary>
    void makeLandingLights()
    {




		int limit = qtdeGreenLights;
		float d = (distanceFromCenter * 2) / limit*2;
        
		
		
		int lights = 0;
		
		Vector3 newPosition = new Vector3(-d*(limit/2) + d/2, posY, 0);
		Vector3 originalScale = new Vector3 (minScale, minScale, 1);
		for (int i = 0; i < limit; i++) {
			
			if(i < limit/2){
				// Same x values as the far end with defaults: -24 down to -60 on the left and 24
				// up to 60 on the right.
				newPosition = new Vector3(-distanceFromCenter - d*i - d, posY,0);
			}else{
				newPosition = new Vector3(distanceFromCenter + d*(i - limit/2) + d, posY,0);
			}
			GameObject temp = null;
			if(quality == 0){
				temp = Instantiate(lightGreen, Vector3.zero, transform.rotation) as GameObject;
				temp.name = "landing " + i;
			}else if(quality == 1){
				temp = i%2 != 0 ? new GameObject("Empty landing "+i) : Instantiate(lightGreen, Vector3.zero, transform.rotation) as GameObject;
			}else{
				temp = i%3 != 0 ? new GameObject("Empty landing "+i) : Instantiate(lightGreen, Vector3.zero, transform.rotation) as GameObject;
			} 
			temp.isStatic = false;
			temp.transform.parent = transform;
			temp.layer = transform.gameObject.layer;
			temp.transform.localPosition = newPosition;
			temp.transform.localScale = originalScale;
			this.listLandingLights[i] = temp;
			
			
			newPosition.x = newPosition.x + d;
			lights++;
		}	
		
		
		int limitYellow = 6;
		d = (distanceFromCenter )/ limitYellow;


		newPosition = new Vector3(-d*(limitYellow/2) - d/4, posY,-distanceCenter*0.75f );
		for (int i = limit; i < limit+limitYellow; i++) {
			GameObject temp = null;
			if(quality == 0){
				temp = Instantiate(light, Vector3.zero, transform.rotation) as GameObject;
				temp.name = "landing " + i;
			}else if(quality == 1){
				temp = i%2 != 0 ? new GameObject("Empty landing "+i) : Instantiate(light, Vector3.zero, transform.rotation) as GameObject;
			}else{
				temp = i%3 != 0 ? new GameObject("Empty landing "+i) : Instantiate(light, Vector3.zero, transform.rotation) as GameObject;
			} 
			temp.isStatic = false;
			temp.transform.parent = transform;
			temp.layer = transform.gameObject.layer;
			temp.transform.localPosition = newPosition;
			temp.transform.localScale = originalScale;
			this.listLandingLights[i] = temp;
			
			if(i - limit == limitYellow/2 -1){
				newPosition.x = newPosition.x + (d + d/2);
			}
			newPosition.x = newPosition.x + d;
			lights++;

		}
		


		
		
		int yellowLimit = qtdeGreenLights/2;
		d = (distanceFromCenter *1.5f)/ yellowLimit;
		
		
		newPosition = new Vector3(-d*(yellowLimit/2) - d/4, posY, -distanceCenter*1.25f);
		for (int i = limit+limitYellow; i < limit+limitYellow+yellowLimit; i++) {
			GameObject temp = null;
			if(quality == 0){
				temp = Instantiate(light, Vector3.zero, transform.rotation) as GameObject;
				temp.name = "landing " + i;
			}else if(quality == 1){
				temp = i%2 != 0 ? new GameObject("Empty landing "+i) : Instantiate(light, Vector3.zero, transform.rotation) as GameObject;
			}else{
				temp = i%3 != 0 ? new GameObject("Empty landing "+i) : Instantiate(light, Vector3.zero, transform.rotation) as GameObject;
			} 
			temp.isStatic = false;
			temp.transform.parent = transform;
			temp.layer = transform.gameObject.layer;
			temp.transform.localPosition = newPosition;
			temp.transform.localScale = originalScale;
			this.listLandingLights[i] = temp;
			
			if(i - limit - limitYellow == yellowLimit/2 -1){
				newPosition.x = newPosition.x + (d + d/2);
			}
			newPosition.x = newPosition.x + d;
			lights++;
		}

        
        int limitRed = 5;
        
		newPosition = new Vector3(0, posY, 0 );
       
		d = distanceLeftRight/5;
		int count = 1;
		for (int i = 0; i < limitRed; i++) {
			newPosition.z  = -count*d;
			count++;	
			Vector3 positionLeft = new Vector3(-distanceFromCenter, newPosition.y, newPosition.z);
			Vector3 positionRight = new Vector3(distanceFromCenter, newPosition.y, newPosition.z);
			
			GameObject tempLeft = null;
			if(quality == 0){
				tempLeft = Instantiate(lightRed, Vector3.zero, transform.rotation) as GameObject;
				tempLeft.name = "Left " + i;
			}else if(quality == 1){
				tempLeft = i%2 != 0 ? new GameObject("Empty Left "+i) : Instantiate(lightRed, Vector3.zero, transform.rotation) as GameObject;
			}else{
				tempLeft = i%3 != 0 ? new GameObject("Empty Left "+i) : Instantiate(lightRed, Vector3.zero, transform.rotation) as GameObject;
			} 
			tempLeft.isStatic = false;
			tempLeft.transform.parent = transform;
			tempLeft.layer = transform.gameObject.layer;
			tempLeft.transform.localPosition = positionLeft;
			tempLeft.transform.localScale = originalScale;
			this.listLandingLights[lights] = tempLeft;
			lights++;
			
			GameObject tempRight = null;
			if(quality == 0){
				tempRight = Instantiate(lightRed, Vector3.zero, transform.rotation) as GameObject;
				tempRight.name = "right " + i;
			}else if(quality == 1){
				tempRight = i%2 != 0 ? new GameObject("Empty right "+i) : Instantiate(lightRed, Vector3.zero, transform.rotation) as GameObject;
			}else{
				tempRight = i%3 != 0 ? new GameObject("Empty right "+i) : Instantiate(lightRed, Vector3.zero, transform.rotation) as GameObject;
			} 
			tempRight.isStatic = false;
			tempRight.transform.parent = transform;
			tempRight.layer = transform.gameObject.layer;
			tempRight.transform.localPosition = positionRight;
			tempRight.transform.localScale = originalScale;
			this.listLandingLights[lights] = tempRight;
			lights++;
		}	
    }

    /// <summary>
    /// Clamps both row counts to the 100-slot arrays. Edge lights go at x = ±distanceFromCenter and
    /// z = i × distanceLeftRight, which is 0 to 1485 with defaults.
    /// </summary>
    void makeLights()
    {
		maxLightsLeftRight = maxLightsLeftRight <= 100 ? maxLightsLeftRight : 100; 
		maxLightsCenter = maxLightsCenter <= 100 ? maxLightsCenter : 100; 
        Vector3 newPosition = Vector3.zero;


        Vector3 originalScale = new Vector3 (minScale, minScale, 1);

        newPosition.y = posY;
        for (int i = 0; i < maxLightsLeftRight; i++)
        {
            newPosition.z = i * distanceLeftRight;
            Vector3 positionLeft = new Vector3(-distanceFromCenter, newPosition.y, newPosition.z);
            Vector3 positionRight = new Vector3(distanceFromCenter, newPosition.y, newPosition.z);

            GameObject tempLeft = null;
			if(quality == 0){
				tempLeft = Instantiate(light, Vector3.zero, transform.rotation) as GameObject;
				tempLeft.name = "Left " + i;
			}else if(quality == 1){
				// Edge and centre rows are thinned more than the end bars: quality 1 keeps every
				// third index and quality 2 every sixth. An empty object still fills each slot, so
				// listLeft[maxLightsLeftRight - 1] has a transform for the far-end builders.
				tempLeft = i%3 != 0 ? new GameObject("Empty Left "+i) : Instantiate(light, Vector3.zero, transform.rotation) as GameObject;
			}else{
				tempLeft = i%6 != 0 ? new GameObject("Empty Left "+i) : Instantiate(light, Vector3.zero, transform.rotation) as GameObject;
			} 

			tempLeft.isStatic = false;
            tempLeft.transform.parent = transform;
            tempLeft.layer = transform.gameObject.layer;
            tempLeft.transform.localPosition = positionLeft;
            tempLeft.transform.localScale = originalScale;
            this.listLeft[i] = tempLeft;

            GameObject tempRight = null;
			if(quality == 0){
				tempRight = Instantiate(light, Vector3.zero, transform.rotation) as GameObject;
				tempRight.name = "Right " + i;
			}else if(quality == 1){
				tempRight = i%3 != 0 ? new GameObject("Empty Right "+i) : Instantiate(light, Vector3.zero, transform.rotation) as GameObject;
			}else{
				tempRight = i%6 != 0 ? new GameObject("Empty Right "+i) : Instantiate(light, Vector3.zero, transform.rotation) as GameObject;
			} 
			tempRight.isStatic = false;
            tempRight.transform.parent = transform;
            tempRight.layer = transform.gameObject.layer;
            tempRight.transform.localPosition = positionRight;
            tempRight.transform.localScale = originalScale;
            this.listRight[i] = tempRight;
        }

        newPosition = Vector3.zero;
        newPosition.y = posY;
		// Centre lights are half size, (1.5, 1.5, 0.5) with minScale 3. They skip the first and
		// last index, so listCenter[0] and listCenter[maxLightsCenter - 1] stay null. With
		// defaults they run from z = 20 to 1960.
		originalScale = originalScale/2;
        for (int i = 1; i < maxLightsCenter-1; i++)
        {
            newPosition.z = i * distanceCenter;
            GameObject tempCenter = null;
			if(quality == 0){
				tempCenter = Instantiate(light, Vector3.zero, transform.rotation) as GameObject;
				tempCenter.name = "Center " + i;
			}else if(quality == 1){
				tempCenter = i%3 != 0 ? new GameObject("Empty Center "+i) : Instantiate(light, Vector3.zero, transform.rotation) as GameObject;
			}else{
				tempCenter = i%6 != 0 ? new GameObject("Empty Center "+i) : Instantiate(light, Vector3.zero, transform.rotation) as GameObject;
			}

			tempCenter.isStatic = false;
            tempCenter.transform.parent = transform;
            tempCenter.layer = transform.gameObject.layer;
            tempCenter.transform.localPosition = newPosition;
            tempCenter.transform.localScale = originalScale;
            this.listCenter[i] = tempCenter;
        }

    }
	
	/// <summary>
	/// Removes CombineChildren and every light this class created. It uses DestroyImmediate, so the
	/// objects are gone before a rebuild called right after it runs. Each slot is set back to null
	/// so a later clear skips it.
	/// </summary>
	void destroyAllData(){
		CombineChildren cc = this.gameObject.GetComponent<CombineChildren> ();
		if (cc != null) {
			DestroyImmediate(this.gameObject.GetComponent<CombineChildren>());
		}

		
		// The two large markers live under the parent rather than under this object, so they are
		// destroyed here by reference.
		DestroyImmediate (blinkLight);
		DestroyImmediate (blinkTakeOffLight);
		
		// One loop clears all three row arrays, indexing listRight and listCenter by
		// listLeft.Length, so those three arrays must keep the same length.
		for (int i = 0; i < listLeft.Length; i++) {
			if (listLeft [i] != null) {
				DestroyImmediate (listLeft [i]);
				listLeft [i] = null;
			}
			if (listRight [i] != null) {
				DestroyImmediate (listRight [i]);
				listRight [i] = null;

			}
			
			if (listCenter [i] != null) {
				DestroyImmediate (listCenter [i]);
				listCenter [i] = null;
			}

		}

		for (int i = 0; i < listLandingLights.Length; i++) {	
			
			if (listLandingLights [i] != null) {
				DestroyImmediate (listLandingLights [i]);
				listLandingLights [i] = null;
			}
		}

		for (int i = 0; i < listTakeoffLights.Length; i++) {	
			
			if (listTakeoffLights [i] != null) {
				DestroyImmediate (listTakeoffLights [i]);
				listTakeoffLights [i] = null;
			}
		}
		
		for (int i = 0; i < listBlinkLight.Length; i++) {
			if (listBlinkLight [i] != null) {
				DestroyImmediate (listBlinkLight [i]);
				listBlinkLight [i] = null;
				
			}
		}
		
		for (int i = 0; i < listBlinkTakeoffLight.Length; i++) {
			if (listBlinkTakeoffLight [i] != null) {
				DestroyImmediate (listBlinkTakeoffLight [i]);
				listBlinkTakeoffLight [i] = null;
				
			}
		}

	}

    
}
