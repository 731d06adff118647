/*
 * Pre-builds 100 pie and 50 coin objects and spawns rows of six pie slots. Each row sits three
 * world units above the last, starting from the bottom of the camera view. GenPie first runs
 * back-to-back until four rows exist, then cancels itself and Update restarts it every 1.75
 * seconds. Pie colour choices change at distances 100 and 200. Each lookup scans its list for the
 * first inactive entry and returns null when none is free.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPooling : MonoBehaviour {

	public static ObjectPooling instance;

	//Prefabs
	public GameObject greenPie;
	public GameObject coin;


	public List<GameObject> pooledPie;
	public List<GameObject> pooledCoin;


	GameObject obj;

	//TempObject
	GameObject genedPie;
	GameObject firstPie;
	Vector3 startPos;
	int distanceOffset;
	int rowCount;
	bool genNormal;
	int zeroPieException;
	int sixPieException;
	int randomCount;

	/// <summary>
	/// randomCount goes up once per row. Below distance 100, a slot takes any free pie instead of a
	/// green one when randomCount equals the value picked here once in Awake.
	/// </summary>
	int[] randomValue = { 2, 3, 4 };
	int timeBetweenRandom;


	void Awake () 
	{
		instance = this;

		for (int i = 0; i < 100; i++)
		{
			obj = Instantiate(greenPie, transform);
			obj.name = "pie" + i.ToString();
			obj.transform.position = Vector3.zero;


			obj.transform.SetParent (transform);

			pooledPie.Add(obj);

			obj.SetActive(false);

		}


		for (int i = 0; i < 50; i++) 
		{

			obj = Instantiate (coin,transform);
			obj.transform.position = Vector3.zero;


			obj.transform.SetParent (transform);

			pooledCoin.Add (obj);

			obj.SetActive (false);

		}

		rowCount = 0;
		genNormal = false;
		zeroPieException = 0;


		// Row heights are measured from the bottom edge of the camera view plus distanceOffset.
		startPos = new Vector3(0,Camera.main.ScreenToWorldPoint(Vector3.zero).y,0);

		timeBetweenRandom = randomValue [Random.Range (0, randomValue.Length)];
	}


	// Use this for initialization
	void Start () {
		InvokeRepeating ("GenPie",0,0.0001f);

	}
	
	// Update is called once per frame
	void Update () {

		if (genNormal == true) 
		{
			genNormal = false;
			InvokeRepeating ("GenPie", 0, 1.75f);
		}

	}


	public GameObject GetPie()
	{
		for (int i = 0; i < pooledPie.Count; i++) 
		{

			if (pooledPie [i].activeInHierarchy == false) {
				return pooledPie [i];
			}

		}

		return null;
	}

	public GameObject GetGreenPie()
	{
		for (int i = 0; i < pooledPie.Count; i++) 
		{

			// Matches by the name of the sprite that Pie.Awake rolled for each object, not by
			// PieType.
			if (pooledPie [i].activeInHierarchy == false && pooledPie[i].GetComponent<SpriteRenderer>().sprite.name=="green pie") {
				return pooledPie [i];
			}

		}

		return null;
	}

	public GameObject GetRedPie()
	{
		for (int i = 0; i < pooledPie.Count; i++) 
		{

			if (pooledPie [i].activeInHierarchy == false && pooledPie[i].GetComponent<SpriteRenderer>().sprite.name=="red pie") {
				return pooledPie [i];
			}

		}

		return null;
	}

	//ham dung de lay Coin trong pool
	public GameObject GetCoin()
	{
		for (int i = 0; i < pooledCoin.Count; i++) 
		{

			if (pooledCoin [i].activeInHierarchy == false) {
				return pooledCoin [i];
			}

		}

		return null;
	}
		
	public void GenPie()
	{
		for (int i = 0; i < 6; i++) 
		{

			// The first row fills all six slots with green pies, one unit apart, starting 0.3
			// units in from the left edge at the bottom of the view.
			if (rowCount == 0) {
				genedPie = GetGreenPie ();
				genedPie.transform.position = new Vector3 (Camera.main.ScreenToWorldPoint (Vector3.zero).x + 0.3f + i, Camera.main.ScreenToWorldPoint (Vector3.zero).y, 0);
				genedPie.SetActive (true);
				continue;
			}
				

			switch (Random.Range (0, 2)) 
			{


				//Xet truong hop khi loop i =6 ma chua gen dc 1 green
				case 0:
						// Counts slots left empty in this row. If all six come up empty, one green
						// pie goes into a random column 0 to 5, so an all-empty row still gets
						// one.
						zeroPieException++;

						if (zeroPieException == 6) 
						{
							zeroPieException = 0;
							GameObject temp = GetGreenPie ();
							if (temp != null) {
								temp.transform.position = new Vector3 (Camera.main.ScreenToWorldPoint (Vector3.zero).x + 0.3f + Random.Range (0, 6), startPos.y + distanceOffset);
								temp.SetActive (true);
							} else {
								return;
							}

						}


						break;
				//ham binh thuong de gen pie
				case 1:

						//dieu kien o tren 0-100 M
						if (GameManager.instance.distance < 100) {

							// The first pie placed in each row is green, because firstPie is
							// cleared at the end of every row.
							if(firstPie == null)
							{
								genedPie=GetGreenPie ();
								firstPie = genedPie;
							}

							else if (randomCount == timeBetweenRandom) 
							{
								randomCount = 0;

								genedPie = GetPie ();
							}

							else
							{
								genedPie=GetGreenPie ();
							}

						//dieu kien o tren 100-200 M
						} else if (GameManager.instance.distance >= 100 && GameManager.instance.distance < 200) {
							// From 100 up to 200, every pie after the first is any free pie,
							// whatever its colour.
							randomCount = 0;

							if(firstPie == null)
							{
								genedPie=GetGreenPie ();
								firstPie = genedPie;
							}

							else
							{
								genedPie=GetPie ();
							}

						//dieu kien o tren 200 M
						} else if (GameManager.instance.distance >= 200) {

							if(firstPie == null)
							{
								genedPie=GetGreenPie ();
								firstPie = genedPie;
							}

							else
							{
							
								switch (Random.Range (0, 2)) 
								{
									case 0:
										genedPie = GetPie ();
									break;
									case 1:
										genedPie = GetRedPie ();
										// With no free red pie, falls back to the first free pie
										// of any colour.
										if (genedPie == null) {
											genedPie = GetPie ();
										}
									break;
								}

							}

						}
						

						if (genedPie != null) {
							genedPie.transform.position = new Vector3 (Camera.main.ScreenToWorldPoint (Vector3.zero).x + 0.3f + i, startPos.y + distanceOffset, 0);
							genedPie.SetActive (true);
						}
						else 
						{
							// The pool has run out, so the rest of this row is dropped. The row
							// counters and offset below are not advanced by this call.
							return;
						}
						//Xu ly phan random Coin
						switch (Random.Range (0, 2)) 
						{
							case 0:
							break;

							case 1:
								GameObject tempCoin=GetCoin ();

								if(tempCoin==null){
									break;
								}

								// Half the placed pies may get a coin half a unit below them, if
								// the coin pool has one free.
								tempCoin.transform.position = new Vector3 (genedPie.transform.position.x, genedPie.transform.position.y-0.5f , 0);

								tempCoin.SetActive (true);
							break;

						}

						//dieu kien xet truong hop cuoi cung khong go thi set Deactive nha
						sixPieException++;
						// When all six slots chose a pie, the sixth is hidden again so a full row
						// keeps a gap. Any coin placed under it stays.
						if (sixPieException == 6) {
							genedPie.SetActive (false);
						}

						break; 


			}

		}

		rowCount++;
		zeroPieException = 0;
		sixPieException = 0;
		randomCount++;
		firstPie = null; // fix khi random vo trong so pie dau tien goi laij ham Getpie

		if (rowCount == 4) {
			CancelInvoke ("GenPie");
			genNormal = true;
		}

		distanceOffset += 3;

		genedPie = null; //fix bug random trung pie

	}

}
