/*
 * Drives one board cell. Move decides, on the grid held by LevelController.level, whether a push
 * in a direction is accepted and records it; Update animates the resulting turn, slide, fall,
 * teleport or merge over later frames; and Undo steps back one recorded move. A push started by
 * the player reaches at most one piece and the cell beyond it. No cube slides while the player
 * cube is turning.
 */
using UnityEngine;
using System.Collections.Generic;

public class Cube : MonoBehaviour {

    public CubeType Type;

    /// <summary>
    /// Each accepted move appends the previous position and the target rotation; Undo pops one
    /// position, and only a Player also pops a rotation.
    /// </summary>
    List<Vector3> positionHistory = new List<Vector3>();
    List<Quaternion> rotationHistory = new List<Quaternion>();

    private CubeType nextObjectType;
    private bool sound = true;

    private Vector3 newPosition;
    private Vector3 oldPosition;

    private Quaternion oldRotation;
    private Quaternion newRotation;

    private bool move;
    private bool fall;
    private bool destroy;

    public bool rotate;
    private float rotateTime;

    private float speed = 3f;

    public float moveTime;

    public GameObject forSleep;

    // Use this for initialization
    void Start()
    {
	if (Type == CubeType.Broken) {
	    // The int overload of Random.Range excludes 3, so a broken cube gets a yaw of 0, 90 or 180
	    // degrees.
	    transform.rotation = Quaternion.Euler (0, 90*Random.Range(0,3), 0);
	}
	if (Type == CubeType.Player) {
	    LevelController.playerParticles = transform.GetChild (1).GetComponent<ParticleSystem>();
	}
    }


    // Update is called once per frame
    void Update()
    {
	// warning hold back
	if (Type == CubeType.Player && !move) {
            transform.GetChild(0).GetComponent<Animation>().enabled = false;
	}
	    
	// rottate
	if(rotate) {

	    // Lerp clamps at 1, so with speed 3 the turn finishes a third of a second after
	    // rotateTime.
	    float fracComplete = (Time.time - rotateTime) * speed;
	    
	    transform.rotation = Quaternion.Lerp(oldRotation, newRotation, fracComplete);

	    // Rounded yaw is compared; when the turn ends, moveTime is restarted so the slide begins
	    // after it.
	    if (System.Math.Round(transform.rotation.eulerAngles.y) == System.Math.Round(newRotation.eulerAngles.y)) {
		rotate = false;
		moveTime = Time.time;
	    }
	} 


	// move
        if (move && !(LevelController.level.Player.GetComponent<Cube>().rotate))
        { 

	    // warning - continue
	    if (Type == CubeType.Player) {
            	transform.GetChild(0).GetComponent<Animation>().enabled = true;
            }

            float fracComplete;
	    // Onto a hole the cube times from its own moveTime, which is reset when its drop begins;
	    // otherwise it times from the player's moveTime, so a pushed piece and the player slide in
	    // step.
	    if (nextObjectType == CubeType.Hole) {
		 fracComplete = (Time.time - moveTime) * speed;
    	    } else {
		 fracComplete = (Time.time - LevelController.level.Player.GetComponent<Cube>().moveTime) * speed;
	    }
	
            transform.position = Vector3.Lerp (oldPosition, newPosition, fracComplete);
	    
	    if (sound && Type != CubeType.Player && nextObjectType == CubeType.Empty) {
    		AudioSource.PlayClipAtPoint (Resources.Load("move_slab") as AudioClip, Camera.main.transform.position, 0.15f);
		sound = false;
	    }
            // Unity's Vector3 == is approximate and Lerp clamps at 1, so this holds once
            // fracComplete reaches 1.
            if (transform.position == newPosition)
            {
                // fall came from UpdateMyPosition in Move. On arrival the cube either leaves
                // through a portal or starts a second slide down to y -1.5, and clearing fall
                // sends the next arrival to the y < -1 branch.
                if (fall)
                {
		    if (nextObjectType == CubeType.Portal)
		    {
			Destroy(Instantiate (Resources.Load ("teleport") as GameObject, transform.position, Quaternion.Euler(-90,0,0)), 2);
			if (Type == CubeType.Player) {
    			    AudioSource.PlayClipAtPoint (Resources.Load("sheep") as AudioClip, Camera.main.transform.position, 0.75f);
			} else {
    			    AudioSource.PlayClipAtPoint (Resources.Load("teleportSound") as AudioClip, Camera.main.transform.position, 0.5f);
		        }
			Destroy(gameObject);
			LevelController.level.cubeDown = true;

		    }
		    else
		    {
		        oldPosition = transform.position;
		        newPosition = new Vector3(transform.position.x, -1.5f, transform.position.z);
		        moveTime = Time.time;
			if (Type != CubeType.Player)
			{ 
			    Destroy (Instantiate (Resources.Load("headbutt") as GameObject, transform.position, transform.rotation), 2);
    			    AudioSource.PlayClipAtPoint (Resources.Load("Knife") as AudioClip, Camera.main.transform.position, 0.5f);
			}
		    }
		    fall = false;

                } 
		else
 		     if (transform.position.y < -1 )
                {
		    Destroy(gameObject);
    		    AudioSource.PlayClipAtPoint (Resources.Load("smoke") as AudioClip, transform.position, 1f);
		    Destroy(Instantiate (Resources.Load ("Poof") as GameObject, transform.position, Quaternion.identity), 1.5f);
		    if (Social.localUser.authenticated == true) {

			if (Type == CubeType.Player) {
			    
		    	    Social.ReportProgress("ACHIEVEMENT_ID_PLAYER_FELL", 100.0, (bool success) => { });
 	    	        }
		    
 	    	        if (Type != CubeType.Player && Type != CubeType.Broken) {
		    	    Social.ReportProgress("ACHIEVEMENT_ID_PIECE_FELL", 100.0, (bool success) => { }); 
	    	        }
	            }
                }
                else
                {
                    move = false;
                    sound = true;
                }

            }


        }

        // Merge removal waits for the player's turn to end; destroy is cleared at once, so the
        // effects and ClearHistory run only once.
        if (destroy && !LevelController.level.Player.GetComponent<Cube>().rotate)
        {
            Destroy(gameObject, 0.5f);
	    Destroy (Instantiate (Resources.Load("combine") as GameObject, transform.position, transform.rotation), 2);
    	    AudioSource.PlayClipAtPoint (Resources.Load("combineSound") as AudioClip, Camera.main.transform.position, 0.5f);
            destroy = false;
	    LevelController.level.ClearHistory();
        }
    }

    /// <summary>
    /// Asks this cell to accept a mover of type moverType in direction dir; returns whether it
    /// moved or accepted, and sets warning for blocked portal entries or moves onto badMoveList
    /// cells.
    /// </summary>
    public bool Move(MoveDirection dir, CubeType moverType, out bool warning)
    {
        warning = false;

	if (move || rotate) {
	    return false;
	}

        //Ловим реакцию и обрабатываем
        switch (Type)
        {
            // Nothing refuses, while Empty and Hole accept.
            case CubeType.Nothing:
		return false;

            case CubeType.Empty:
		return true;

            case CubeType.Hole:
		return true;

            // A Broken mover is refused with a warning, and the player always enters. Another
            // piece enters only if it is the last of its type; for example, with two such pieces
            // on the board count is 2, so it is refused and warned.
            case CubeType.Portal:
		if (moverType != CubeType.Broken) {
			if (moverType != CubeType.Player) {
				int count = 0;
				GameObject[] pieces = GameObject.FindGameObjectsWithTag("BoardPiece");
				foreach(GameObject piece in pieces) {
					if (piece.GetComponent<Cube> ().Type == moverType) {
						count ++;
					}
				}
				if (count > 1) {
					warning = true;
		   			return false;
				} else {
					return true;
				}
			} else {
				return true;
			}
		} else {
			warning = true;
			return false;
		}

            default:
		if (Type == CubeType.Player) {
		    newRotation.eulerAngles =
		        new Vector3 (transform.rotation.eulerAngles.x, LevelController.level.Movements[dir].angle, transform.rotation.eulerAngles.z);
		    oldRotation = transform.rotation;
		    rotateTime = Time.time;
		    rotate = true;
		}

                // Cells are the rounded x and z; for example, at x 3, z 4 a step of (1, 0) targets
                // cell (4, 4).
                int i = Mathf.RoundToInt(this.transform.position.x);
                int j = Mathf.RoundToInt(this.transform.position.z);

                int nextI = i + LevelController.level.Movements[dir].x;
                int nextJ = j + LevelController.level.Movements[dir].y;

		// A piece pushed into one of the same type merges: the score rises, its cell is emptied
		// and the move is accepted, and Update then removes it.
		if (Type == moverType && Type != CubeType.Broken && Type != CubeType.Player) {
		    destroy = true;
		    LevelController.level.Scores [Type]++;
		    LevelController.level.SetEmpty (i, j);
		    return true;
		}

                // Only a player-started push looks further. The pushed piece asks the next cell
                // with its own type, and a piece there refuses unless it merges, so at most one
                // piece moves.
                GameObject obj = LevelController.level.GetObject(nextI, nextJ);

		nextObjectType = obj.GetComponent<Cube>().Type;

                //Смотрим дальше 
                if (moverType == CubeType.Player && obj.GetComponent<Cube>().Move(dir, Type, out warning))
                {
                    //В зависимости от реакции передвигаем объект и обновляем игровую карту
                    fall = LevelController.level.UpdateMyPosition(i, j, nextI, nextJ);
                    
		    newPosition = new Vector3(nextI, this.transform.position.y, nextJ);
		    oldPosition = this.transform.position;

		    positionHistory.Add (oldPosition);
		    rotationHistory.Add (newRotation);
		    
		    if (Type == CubeType.Player) {
		        LevelController.level.playerX = nextI;
		        LevelController.level.playerY = nextJ;
		    }
		    
                    move = true;
		    
		    // A piece landing on a badMoveList cell, stored as "x;y", raises a warning but still
		    // moves.
		    if (LevelController.level.badMoveList.Contains 
			    (nextI.ToString()+";"+nextJ.ToString()) && Type != CubeType.Broken && Type != CubeType.Player)
		    {
			    warning = true;
		    }
		    
                    return true; 
                } 
		else 
		{
                    return false;
                }
        }

    }


    /// <summary>
    /// Undoes one recorded move without animation: the grid moves this cell back to its last stored
    /// position, which is then popped, and a Player also takes its last stored rotation and player
    /// coordinates. It expects a non-empty history.
    /// </summary>
    public void Undo(bool particleOn) {
	if (particleOn) {
    	    AudioSource.PlayClipAtPoint (Resources.Load("smoke") as AudioClip, transform.position, 1f);
	    Destroy(Instantiate (Resources.Load ("Poof") as GameObject, transform.position, Quaternion.identity), 1.5f);
	}
	int ph_count = (positionHistory.Count - 1);
	int pos_last_x = Mathf.RoundToInt(this.transform.position.x);
	int pos_last_y = Mathf.RoundToInt(this.transform.position.z);
	int next_x = Mathf.RoundToInt(positionHistory[ph_count].x);
	int next_y = Mathf.RoundToInt(positionHistory[ph_count].z);
	LevelController.level.UpdateMyPosition (pos_last_x, pos_last_y, next_x, next_y);
	this.transform.position = this.positionHistory[ph_count];

 	positionHistory.RemoveAt(ph_count);
		
	if (Type == CubeType.Player) {
	    int rh_count = (rotationHistory.Count - 1);
	    this.transform.rotation = this.rotationHistory[rh_count];
	    rotationHistory.RemoveAt(rh_count);
	    LevelController.level.playerX = next_x;
            LevelController.level.playerY = next_y;
	}
    }
}
