using UnityEngine;


public class NavigationScript : MonoBehaviour{

	GameObject player;

	public struct MiniBossSpawnPosition{

		public Vector3 position;
		public string inRoom;

	}

	public Transform[] spawnPositions = new Transform[TotalSpawnPositions];
	public StartRoute[] EntryRoutes = new StartRoute[ MaxStartRoutes ];	//only support for 4 start routes
	public DoorScript[] EntryRouteDoor = new DoorScript[ MaxStartRoutes ];
	MiniBossSpawnPosition[] miniBossSpawnPositions;
	private NavigationNode[] _nodes;
	private Node[] _path;//contains the path when searching
	private bool[] _visited;//the nodes already in the path
	private int _pathIndex;
	private int _pathLength;
	private Ray ray;
	private RaycastHit rayCastHit;
	public class StartRoute{//contains one start route

		int current = 0;

		public Vector3[] waypoints = new Vector3[NavigationScript.TotalSpawnPositions];	//only support for 4 waypoints for each route

		public StartRoute(){
			
		}

		public void Init(){

			for(int i = 0; i < waypoints.Length; i++){

				waypoints[i] = new Vector3(0, 0, 0);
			}
		}

		public void AddTransform( Vector3 waypoint ){

			waypoints[current++] = waypoint;

		}
	}

	public struct Node{

		public bool CW;	//which path does it follow clock wise or counter clockwise
		public int id;	//the index of the current node
		public int parent;


	}

	bool hasRunInit;

	public const int MaxStartRoutes = 4;

	public const int TotalSpawnPositions = 4;
	
	void Start(){

		if(!hasRunInit){
			player = LevelSpawnController.PlayerInformationInstance.gameObject;

			ray = new Ray(new Vector3(0, 0, 0), new Vector3(0, 0 ,0));

			hasRunInit = true;
			AddStartRoutes();
			AddMiniBossSpawns();
			AddNodes();
		}


	}


	public void Restart(){

	}
	public void AddNodes(){//adds current nodes in scene

		_nodes = FindObjectsOfType(typeof(NavigationNode)) as NavigationNode[];	//all nodes in a level
		
		int count = 0;
		foreach(NavigationNode node in _nodes){

			node.id = count++;
		}

		_path = new Node[_nodes.Length];
		_visited = new bool[_nodes.Length];

	}

	void AddStartRoutes () { 

		int max = 1;

		for(int i = 0; i < MaxStartRoutes; i++){

			EntryRoutes[i] = new StartRoute();
			EntryRoutes[i].Init();

			GameObject go = GameObject.Find("EntryRoute" + max);

			Transform[] parent = go.GetComponentsInChildren<Transform>();

			//get all children

			for(int j = 1; j < parent.Length; j++){	//the first in parent is the route transform

				EntryRoutes[i].AddTransform(parent[j].position);

			}

			max += 1;

		}
		

	}

	void AddMiniBossSpawns(){

		GameObject[] miniBossSpawnGameObjects = GameObject.FindGameObjectsWithTag("MiniBossSpawn");

		if(miniBossSpawnGameObjects == null){

			Debug.LogError("No MiniBossSpawns in scene");

			return;

		}

		miniBossSpawnPositions = new MiniBossSpawnPosition[ miniBossSpawnGameObjects.Length ];

		for(int i = 0; i < miniBossSpawnGameObjects.Length; i++){

			Transform transform = miniBossSpawnGameObjects[i].transform;

			if(transform.parent == null){

				Debug.LogError("Invalid MiniBossSpawnPositions in scene");
			}

			miniBossSpawnPositions[i] = new MiniBossSpawnPosition();

			miniBossSpawnPositions[i].position = transform.position;
			miniBossSpawnPositions[i].inRoom = transform.parent.name;

		}

	}

	public Vector3 GetNextStartRoute( int routeID, int nodeID, out bool last ){	//gets the next waypoint for a start route with specified ID and waypoint id

		if(nodeID < NavigationScript.TotalSpawnPositions){

			last = false;
			return EntryRoutes[routeID].waypoints[nodeID];

		}else{ //get a direction pointing away from the door

			last = true;

			return -(EntryRouteDoor[routeID].transform.position - EntryRoutes[routeID].waypoints[nodeID - 1]).normalized;

		}
	}

	public Vector3 GetClosestEntryPoint( Vector3 enemyPosition, out int routeToFollowID ){	//this returns the entry point closest to the enemy and then returns it.

		Start();

		routeToFollowID = 0;

		float dist = float.MaxValue;

		int curID = 0;

		for(int i = 0; i < NavigationScript.MaxStartRoutes; i++){	//find closest route

			if((enemyPosition - EntryRoutes[i].waypoints[0]).sqrMagnitude < dist){

				dist = (enemyPosition - EntryRoutes[i].waypoints[0]).sqrMagnitude;

				curID = i;

			}

		}

		routeToFollowID = curID;

		return EntryRoutes[curID].waypoints[0];	//first spawn position


	}

	public DoorScript GetActiveDoorScript( int index ){

		return EntryRouteDoor[index];

	}

	public Vector3 GetSpawnPosition( bool miniBoss ){

		if(miniBoss){
			return FindMiniBossSpawnPoint();
		}

		int pos = Random.Range( 0, NavigationScript.TotalSpawnPositions );

		return spawnPositions[pos].position;

	}

	public Vector3 GetSpawnPosition( int routeID ){

		return spawnPositions[routeID].position;
		
	}


	public Vector3 FindMiniBossSpawnPoint(){

		int random = Random.Range(0, miniBossSpawnPositions.Length);

		for(int i = 0; i < miniBossSpawnPositions.Length; i++){

			int index = (i + random) % miniBossSpawnPositions.Length;

			MiniBossSpawnPosition pos = miniBossSpawnPositions[index];

			if(LevelSpawnController.PlayerInformationInstance.InRoom != pos.inRoom){

				return pos.position;

			}

		}

		Debug.LogError("Couldn't find any miniboss spawn positions for the miniboss");

		return new Vector3();


	}

	public bool Collision( Vector3 start,  Vector3 direction, float length, int layerMask ){	
		
		ray.direction = direction;

		start.y = 0.1f;

		ray.origin = start;
		
		if(length == 0.0f)
			length = 0.0001f;
		
		if(Physics.Raycast(ray, out rayCastHit, length, layerMask)){
			
			if(rayCastHit.collider.gameObject == player){
				
				return true;
			}
		}
		
		
		return false;
		
	}


	public NavigationNode GetNextNode( int index, int forwardOrBackward ){

		return _nodes[ index ].GetNextNode( forwardOrBackward );

	}
	public NavigationNode GetClosestNode( Vector3 enemyPoint ){

		float bestValue = float.MaxValue;
		float curValue = 0.0f;

		int curID = 0;

		for(int i = 0; i < _nodes.Length; i++){

			curValue = (enemyPoint - _nodes[i].position).magnitude;

			if(curValue < bestValue){

				bestValue = curValue;

				curID = i;

			}
		}

		return _nodes[ curID ];


	}

	public NavigationNode GetBestNode(Vector3 targetPosition, Vector3 currentPosition, ref int direction ){

		NavigationNode start = GetClosestNode( currentPosition );
		NavigationNode end = GetClosestNode( targetPosition );
	
		_pathLength = 1;	//add the first element to the list
		
		_pathIndex = 1;	//the current node when constructing the path

		_path[0].id = start.id;
		_path[0].parent = -1;
		System.Array.Clear(_visited, 0, _visited.Length);
		_visited[start.id] = true;

		AddSearchableNodesCW( start, -1);
		AddSearchableNodesCCW( start, -1);
		
		//find the shortest path
		while(_pathIndex < _pathLength){

			NavigationNode currentNode = _nodes[ _path[_pathIndex].id ];

			if(currentNode.id == end.id){

				if( _path[_pathIndex].CW == true){	//we need to know if we are performing path following CW or CCW

					direction = 0;

				}else{

					direction = 1;

				}

				//backtrack the current node till it has no parent
				
				while(_pathIndex != -1){

					NavigationNode nav = _nodes[_path[_pathIndex].id];
					
					Vector3 dir = nav.position - currentPosition;
					
					if(dir.sqrMagnitude != 0.0f){

						dir.Normalize();
						
						ray.origin = currentPosition;
						
						ray.direction = dir;

						if(Physics.Raycast(ray, out rayCastHit, 1000, 1 << 16 | 1 << 8)){

							if(rayCastHit.collider.gameObject == nav.gameObject ){

								
								return nav;
							}

						}
					}else{

						return nav;//allready there -- shouldnt happen in practice

					}

					_pathIndex = _path[_pathIndex].parent;

				}

				return start;

			}
			
			//add all searchable nodes and then move to next node
			if( _path[_pathIndex].CW == true){	//we need to know if we are performing path following CW or CCW
				
				AddSearchableNodesCW( currentNode, _pathIndex );

			}else{

				AddSearchableNodesCCW( currentNode, _pathIndex );
			}

			_pathIndex += 1;
		}
		
		return start;
		
	}

	public void AddSearchableNodesCW(NavigationNode currentNode, int parent){


		foreach(NavigationNode node in currentNode.neighborsCW){
			if(_visited[node.id])
				continue;
			_visited[node.id] = true;
			_path[_pathLength].CW = true;
			_path[_pathLength].id = node.id;
			_path[_pathLength].parent = parent;
			_pathLength += 1;
		}
	}

	public void AddSearchableNodesCCW(NavigationNode currentNode, int parent){

		foreach(NavigationNode node in currentNode.neighborsCCW){
			if(_visited[node.id])
				continue;
			_visited[node.id] = true;
			_path[_pathLength].CW = false;
			_path[_pathLength].id = node.id;
			_path[_pathLength].parent = parent;
			_pathLength += 1;
		}

	}



}
