/*
 * Runs a two-board sea battle against the computer inside one Unity MonoBehaviour whose whole
 * state lives in static fields. The player first sets cells on Panel1, and MarkErrCellPanel1 must
 * count one four-cell, two three-cell, three two-cell and four one-cell ships before CPanel1.text
 * becomes "OK". Each shot on Panel2 is checked against 20 cells copied from Res.pack. The stage
 * field then steps from "1" to "2" to "3" to null across frames, so the computer fires back with
 * Answer, excludes impossible cells with OptimizeAnswer and queues follow-up shots with
 * RecommCoord. Refr resets every board, marker pool and search field.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Cells are addressed by a two-digit string "xy", with x the column and y the row. Read as a
/// number, the same pair is the index x*10+y used by baAnswer, baCellPanel2, targetCoord and the
/// recommendation fields. For example, column 4, row 7 is "47" and index 47. Every field below is
/// static, so the boards, the counter and the computer's memory are shared and kept until Refr or
/// Start sets them again.
/// </summary>
public class Init : MonoBehaviour
{
    /// <summary>
    /// Top-left cell centre of Panel1 in world units. CreatePanel1 places column j at xPanel1 + d*j
    /// and row i at yPanel1 - d*i. Answer uses the same formula to put its hit and miss markers on
    /// the player's cells, so both must change together.
    /// </summary>
    private const float xPanel1 = -2f; 
    private const float yPanel1 = 4.05f;
    /// <summary>
    /// Top-left cell centre of Panel2. With the d spacing, its rows run from y -0.6 down to -0.6 -
    /// 9*0.46 = -4.74.
    /// </summary>
    private const float xPanel2 = -2f; 
    private const float yPanel2 = -0.6f;
    /// <summary>
    /// Distance between neighbouring cell centres on both boards. With it, Panel1 row 9 sits at
    /// 4.05 - 4.14 = -0.09, so the separator created in Start at y -0.345 falls between Panel1's
    /// last row and Panel2's first row at -0.6.
    /// </summary>
    private const float d = 0.46f;

    /// <summary>
    /// Camera position set by InitCamera. Every sprite is placed at a z between -2 and 3, so all of
    /// them lie in front of a camera at z -10.
    /// </summary>
    private static Vector3 beginCamera = new Vector3(0f, 0f, -10f);

    /// <summary>
    /// Digit images indexed by their value, so LstCif[7] is the image for 7. Start and SetCount
    /// pick entries by converting one character of a zero-padded count string to an int.
    /// </summary>
    public static List<byte[]> LstCif = new List<byte[]> {  Res.c0, Res.c1, Res.c2, Res.c3, Res.c4,
                                                            Res.c5, Res.c6, Res.c7, Res.c8, Res.c9 };

    /// <summary>
    /// Panel records. Their t value is the prefix that CreatePanel1 and CreatePanel2 put before
    /// every cell name (for example "P1:37"), and OnClick routes a click by finding that prefix in
    /// the hit object's name. The text of CPanel1 holds the fleet check result: null, "OK" or
    /// "Error".
    /// </summary>
    private static ACL CPanel1 = new ACL { t = "P1" };
    private static ACL CPanel2 = new ACL { t = "P2" };

    /// <summary>
    /// Separator between the two boards. Panel2 recolours it when the battle starts, CheckAnswer
    /// recolours it back when the computer has hit all 20 cells, and Refr restores it.
    /// </summary>
    private static GameObject lineGO = null;

    /// <summary>
    /// Ccount holds the two counter digit objects, and count is the number of shots the player has
    /// made on Panel2. Both are reset only by Refr.
    /// </summary>
    private static ACL Ccount = null;
    private static int count = 0;

    /// <summary>
    /// Pending icon press, holding the shrunk object, the seconds left and the original scale.
    /// While it is not null, further presses on any icon are ignored.
    /// </summary>
    private static ACL CClick = null;

    /// <summary>
    /// False while the player is placing ships. The first accepted shot on Panel2 sets it, after
    /// which Panel1 clicks do nothing until Refr.
    /// </summary>
    private static bool battle = false;
    /// <summary>
    /// The 20 opponent ship cells of the current battle as x*10+y bytes. A hit overwrites its entry
    /// with 255, so CheckWin can count hits and a cell cannot be hit twice.
    /// </summary>
    private static byte[] baCellPanel2 = null;
    /// <summary>
    /// Set by Win when the player sinks everything and by CheckAnswer when the computer does. Both
    /// Panel1 and Panel2 ignore clicks until Refr clears it.
    /// </summary>
    private static bool fStop = false;

    /// <summary>
    /// Computer's view of Panel1, one byte per index x*10+y: 255 never shot, 0 hit, 2 miss, and 1
    /// excluded by OptimizeAnswer through MarkAnswer. Answer only fires at cells still holding 255.
    /// </summary>
    private static byte[] baAnswer = new byte[100];

    // Recommended Coordinates
    private static byte recommCoord = 255;
    /// <summary>
    /// Queue of up to three further neighbours behind recommCoord. RecommCoord fills it after a hit
    /// and shifts it forward after a miss, and 255 means an empty slot.
    /// </summary>
    private static byte recommCoordAdd1 = 255;
    private static byte recommCoordAdd2 = 255;
    private static byte recommCoordAdd3 = 255;
    /// <summary>
    /// Last hit cell, kept so that Answer can try a cell 2 or 3 steps away from it when no
    /// recommendation is waiting. -1 means none.
    /// </summary>
    private static int last_targetCoord = -1;

    /// <summary>
    /// Makes sure GO.ONrepUpdate is called at most once, however many frames fail.
    /// </summary>
    private static bool fErrorUpdate = false;

    // heaps
    private static ACL CHeapSun = new ACL();
    /// <summary>
    /// Running suffix for sun marker names. It is never reset, so names stay unique across games.
    /// </summary>
    private static int iSun = 0;
    /// <summary>
    /// Pool of red (hit) markers, reused through t in the same way as the sun pool.
    /// </summary>
    private static ACL CHeapRed = new ACL();
    private static int iRed = 0;
    /// <summary>
    /// Parking place for unused markers, far to the right of the boards at x 100.
    /// </summary>
    private static Vector3 posHeap = new Vector3(100f, 10f, 10f);

    /// <summary>
    /// Debounce for board clicks, with n holding the seconds left (0.18 after each accepted click).
    /// While it is not null, clicks on either board are ignored.
    /// </summary>
    private static ACL CDelClick = null;
    /// <summary>
    /// Drives the computer's turn through Stage: "1" fire, "2" analyse, "3" idle for one frame,
    /// null nothing to do.
    /// </summary>
    private static string stage = null;
    /// <summary>
    /// Index the computer hit on its latest shot, or -1 after a miss. Stage2 passes it to
    /// RecommCoord.
    /// </summary>
    private static int targetCoord = -1;
    //************************************************************* ************************************************************

    private void Awake() { }

    //**************************************************************
    private void Start()
    {
        // Any exception during setup goes to GO.ONrepStart and skips the remaining steps. This
        // includes the one InitCamera throws when no object named "Main Camera" exists.
        try
        {
            // Init Camera
            InitCamera();

            // Icon
            GO.CreateSprite("backspace", Res.backspace, new Vector3(-2f, 4.6f, -1f), new Vector3(1.7f, 1.7f, 1f), true);
            // The names given to the three icons are the exact strings OnClick compares, so
            // renaming an icon here needs the matching branch there changed too.
            GO.CreateSprite("question", Res.question, new Vector3(-0.8f, 4.6f, -1f), new Vector3(1.7f, 1.7f, 1f), true);
            GO.CreateSprite("refr", Res.refr, new Vector3(0.4f, 4.6f, -1f), new Vector3(1.7f, 1.7f, 1f), true);

            // ver
            GO.CreateSprite("ver2", Res.c3, new Vector3(1.14f, 4.4f, 0f), new Vector3(0.8f, 0.8f, 0f), false);
            // These three sprites at x 1.00, 1.08 and 1.14 form a short label from a digit image,
            // a point image and another digit image. OnClick never matches their names.
            GO.CreateSprite("ver1", Res.point, new Vector3(1.08f, 4.4f, 0f), new Vector3(0.8f, 0.8f, 0f), false);
            GO.CreateSprite("ver0", Res.c2, new Vector3(1.00f, 4.4f, 0f), new Vector3(0.8f, 0.8f, 0f), false);

            // init count
            string ss = Convert.ToString(count).PadLeft(2, '0');
            // count is 0 here, so ss is "00". The digit at x 2.00 (named c0) comes from ss[1] and
            // the one at 1.75 (c1) from ss[0]. SetCount later treats LstC[0] as the units digit
            // and LstC[1] as the tens digit, so the order of these two assignments must stay as it
            // is.
            Ccount = new ACL();
            Ccount.C = new ACL
            {
                k = GO.CreateSprite("c0", LstCif[Convert.ToInt32(ss.Substring(1, 1))], new Vector3(2.00f, 4.5f, 0f),
                                                                              new Vector3(1.7f, 1.7f, 0f), false)
            };
            Ccount.C = new ACL
            {
                k = GO.CreateSprite("c1", LstCif[Convert.ToInt32(ss.Substring(0, 1))], new Vector3(1.75f, 4.5f, 0f),
                                                                              new Vector3(1.7f, 1.7f, 0f), false)
            };

            // A new byte[100] is all zeros, which Answer reads as cells already shot. Without this
            // fill its do-while loop would never find a target.
            ClearAnswer();

            // line
            lineGO = GO.CreateSprite("line", GO.ColorDarkBlue, new Vector3(0.06f, -0.345f, -2f), 455, 6, false);

            // Both boards are built last, so their cells exist before any click can reach Panel1
            // or Panel2.
            CreatePanel1();
            CreatePanel2();
        }
        catch { GO.ONrepStart(); }

    }//**************************************************************

    //**************************************************************
    private void Update()
    {
        // An exception in any frame goes to GO.ONrepUpdate only the first time. Later failures are
        // swallowed, and Update keeps running every frame.
        try
        {
            //delay
            if (CDelClick != null)
            {
                // CDelClick.n holds the seconds left, and each frame subtracts Time.deltaTime from
                // it. When the value reaches zero the record is dropped, so board clicks are
                // accepted again; at 60 frames per second, 0.18 s is about 11 frames.
                float del = (float)CDelClick.n;
                del = del - Time.deltaTime;
                if (del > 0f) { CDelClick.n = del; }
                else { CDelClick = null; }
            } 

            // scale click
            if (CClick != null)
            {
                // Same countdown for an icon press. When it runs out, the icon gets back the scale
                // stored in CClick.l, undoing the shrink from OnClickSetScale.
                float f = (float)CClick.n;
                f = f - Time.deltaTime;
                if (f > 0f) { CClick.n = f; }
                else
                {
                    (CClick.k as GameObject).transform.localScale = (Vector3)CClick.l;
                    CClick = null;

                }
            }
            

            // Img
            if (Input.touchCount > 0) //Mobile
            {
                // Only the first touch is read, and only in the frame it began, so holding a
                // finger down produces one click.
                Touch touch = Input.GetTouch(0);
                if (touch.phase == TouchPhase.Began)
                {
                    RaycastHit hit;
                    // The ray goes from the camera through the touch point. The first object it
                    // hits, if any, is passed to OnClick.
                    if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.GetTouch(0).position), out hit))
                    { OnClick(hit.collider.gameObject); }
                }
            }
            else if (Input.GetMouseButtonDown(0)) //PC
            {
                // The mouse is read only when no touch is active, and only in the frame the left
                // button went down.
                RaycastHit hit;
                if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
                { OnClick(hit.collider.gameObject); }

            }

            // keyboard
            if (Input.GetKeyDown(KeyCode.Escape)) { Escape(); }         // exit test
            else if (Input.GetKeyDown(KeyCode.Q)) { Quit(); }           // exit 
            else if (Input.GetKeyDown(KeyCode.Backspace)) { Backspace(); }    // change
            else if (Input.GetKeyDown(KeyCode.Question)) { Question(); }      // about

            // Stage runs after input in the same frame. A Panel2 shot that sets stage to "1"
            // therefore gets the computer's shot in this very call, and the analysis of that shot
            // follows in the next frame.
            Stage(); // stage
        }
        catch {
            // fErrorUpdate stays true until the program ends, because nothing in this class clears
            // it.
            if (!fErrorUpdate) { GO.ONrepUpdate(); fErrorUpdate = true; }                              
        }
        

    }//**************************************************************


    //*********************************************************************** 
    private static void OnClick(GameObject goClick)
    {
        // icon
        if (goClick.name == "backspace")
        {
            // All three icons share the CClick guard. While any icon is still shown shrunk (0.3
            // s), presses on all of them are ignored.
            if (CClick == null)
            {
                // The icon is shrunk before its action runs, so the press is visible even when the
                // action opens a page or quits.
                OnClickSetScale(goClick);
                Backspace();
            }
        }
        else if (goClick.name == "question")
        {
            if (CClick == null)
            {
                OnClickSetScale(goClick);
                Question();
            }
        }
        else if (goClick.name == "refr")
        {
            if (CClick == null)
            {
                OnClickSetScale(goClick);
                Refr();
            }
        }

        // all but icon
        else if (goClick.name == null) { return; }

        // cell P1
        else if (goClick.name.Contains("P1:"))
        {
            // Both boards share the 0.18 s CDelClick debounce. The test uses Contains, so any
            // object whose name includes "P1:" comes here, and Panel1 then ignores names with no
            // matching cell record.
            if (CDelClick == null)
            {
                // The debounce starts before Panel1 runs, so it applies even when Panel1 rejects
                // the click.
                CDelClick = new ACL { n = 0.18f };
                Panel1(goClick);
            }
        }

        // cell P2
        else if (goClick.name.Contains("P2:"))
        {
            // Same debounce for the opponent board. Panel2 decides whether the shot is accepted.
            if (CDelClick == null)
            {
                CDelClick = new ACL { n = 0.18f };
                Panel2(goClick);
            }
        }

    }//***********************************************************************  


    //*********************************************************************** 
    private static void OnClickSetScale(GameObject goClick)
    {
        // scale
        Vector3 sc = goClick.transform.localScale;
        // Divides x and y by 1.3, so a scale of 1.7 becomes about 1.31, and leaves z unchanged.
        // The original scale is kept in l so that Update can restore it after 0.3 s.
        goClick.transform.localScale = new Vector3(sc.x / 1.3f, sc.y / 1.3f, sc.z);
        CClick = new ACL { k = goClick, n = 0.3f, l = sc };

    }//***********************************************************************  






    //*********************************************************************** 
    private static void Stage()
    {
        // start
        if (stage == "1") { Stage1(); }

        // next answer
        else if (stage == "2") { Stage2(); }

        // create recom coor
        else if (stage == "3") { Stage3(); }

    }//***********************************************************************  


    //*********************************************************************** 
    private static void Stage1() { Answer(); }

    //*********************************************************************** 
    private static void Stage2()
    {
        // OptimizeAnswer must run before RecommCoord, because RecommCoord reads baAnswer. Cells
        // just excluded (set to 1) are then no longer offered as free neighbours.
        OptimizeAnswer();

        // A hit is remembered so that, if no recommendation ends up queued, the next Answer still
        // shoots 2 or 3 cells away from it.
        if (targetCoord != -1) { last_targetCoord = targetCoord; }

        // After a miss, targetCoord is -1, and RecommCoord only moves a queued neighbour forward.
        RecommCoord(targetCoord);
        // Stage "3" only clears stage on the next frame, so the analysis and the idle step never
        // run in the same frame.
        stage = "3";

    }//***********************************************************************  

    //*********************************************************************** 
    private static void Stage3() { stage = null; }//***********************************************************************  






    //*********************************************************************** 
    // Panel1
    private static void Panel1(GameObject go)
    {
        // Once either side has won, clicks on the player's board do nothing.
        if (fStop) { return; }

        // Linear search of all 100 records by full name, such as "P1:37". The first match is
        // handled and the search stops.
        foreach (ACL item in CPanel1.LstC)
        {
            if (item.text == go.name)
            {
                // Calls the ACL overload, which does the actual placing or clearing.
                Panel1(item);
                break;
            }
        }

    }//***********************************************************************  

    //*********************************************************************** 
    private static void Panel1(ACL Ccell)
    {
        // Placing and removing cells is allowed only before the first shot on Panel2.
        if (!battle)
        {
            // create
            if (Ccell.t == null)
            {
                // A null t means the cell is unset. CreateCellPanel1 may still refuse it.
                CreateCellPanel1(Ccell); //go
            }

            // disable
            else
            {
                // A second click on a set cell clears it, and the fleet is checked again.
                GO.SetSprite(GO.ColorWhite, Ccell.k as GameObject);
                Ccell.t = null;
                MarkErrCellPanel1();
            }
        }

    }//***********************************************************************  

    //*********************************************************************** 
    private static void CreateCellPanel1(ACL Ccell)
    {
        // A refused cell stays white and unset. MarkErrCellPanel1 still runs, so CPanel1.text is
        // recomputed after every click.
        if (CheckCellPanel1(Ccell))
        {
            GO.SetSprite(GO.ColorClick, Ccell.k as GameObject);
            // Any non-null t marks the cell as set, because IsCellPanel1 and SearchCellPanel1 only
            // test for null.
            Ccell.t = "0";
        }
        MarkErrCellPanel1();

    }//***********************************************************************  

    //*********************************************************************** 
    private static bool CheckCellPanel1(ACL Ccell)
    {
        // "P1:37" gives x 3 (column) and y 7 (row). The method returns false when the new cell
        // would touch a set cell at a corner, or when it would become the fifth cell of four set
        // cells in a straight line on one side. Side neighbours are allowed, since they join the
        // cell to a ship being built.
        string ss = Ccell.text.Replace("P1:", null);
        int x = Convert.ToInt32(ss.Substring(0, 1));
        int y = Convert.ToInt32(ss.Substring(1, 1));

        // left column
        if (ss == "00")
        {
            // Corner 00 has one diagonal neighbour, 11. Its runs can only go toward larger x and
            // larger y, because the other directions leave the board.
            if (IsCellPanel1("11")) { return false; }

            // If 10, 20, 30 and 40 are all set, a cell at 00 would make five in a row along x.
            if (IsCellPanel1("10"))
            {
                if (IsCellPanel1("20"))
                {
                    if (IsCellPanel1("30"))
                    {
                        if (IsCellPanel1("40")) { return false; }
                    }
                }
            }

            if (IsCellPanel1("01"))
            {
                if (IsCellPanel1("02"))
                {
                    if (IsCellPanel1("03"))
                    {
                        if (IsCellPanel1("04")) { return false; }
                    }
                }
            }
        }

        // right column
        else if (ss == "99")
        {
            // Corner 99 mirrors 00, with diagonal 88 and runs toward smaller x (89 to 59) and
            // smaller y (98 to 95).
            if (IsCellPanel1("88")) { return false; }

            if (IsCellPanel1("89"))
            {
                if (IsCellPanel1("79"))
                {
                    if (IsCellPanel1("69"))
                    {
                        if (IsCellPanel1("59")) { return false; }
                    }
                }
            }

            if (IsCellPanel1("98"))
            {
                if (IsCellPanel1("97"))
                {
                    if (IsCellPanel1("96"))
                    {
                        if (IsCellPanel1("95")) { return false; }
                    }
                }
            }
        }

        // left line
        else if (ss == "09")
        {
            // Corner 09 (x 0, y 9) has diagonal 18, and its runs go toward larger x and smaller y.
            if (IsCellPanel1("18")) { return false; }

            if (IsCellPanel1("19"))
            {
                if (IsCellPanel1("29"))
                {
                    if (IsCellPanel1("39"))
                    {
                        if (IsCellPanel1("49")) { return false; }
                    }
                }
            }

            if (IsCellPanel1("08"))
            {
                if (IsCellPanel1("07"))
                {
                    if (IsCellPanel1("06"))
                    {
                        if (IsCellPanel1("05")) { return false; }
                    }
                }
            }
        }

        // right line
        else if (ss == "90")
        {
            // Corner 90 (x 9, y 0) has diagonal 81, and its runs go toward smaller x and larger y.
            if (IsCellPanel1("81")) { return false; }

            if (IsCellPanel1("80"))
            {
                if (IsCellPanel1("70"))
                {
                    if (IsCellPanel1("60"))
                    {
                        if (IsCellPanel1("50")) { return false; }
                    }
                }
            }

            if (IsCellPanel1("91"))
            {
                if (IsCellPanel1("92"))
                {
                    if (IsCellPanel1("93"))
                    {
                        if (IsCellPanel1("94")) { return false; }
                    }
                }
            }
        }

        // left column
        else if (x == 0)
        {
            // Column 0 cells reaching this point have y from 1 to 8, because the corners are
            // handled above. Both diagonals therefore lie on the board at x 1.
            if (IsCellPanel1("1" + (y - 1))) { return false; }
            if (IsCellPanel1("1" + (y + 1))) { return false; }

            // Starting at x 0, the run toward larger x always fits, so it needs no bound.
            if (IsCellPanel1("1" + y))
            {
                if (IsCellPanel1("2" + y))
                {
                    if (IsCellPanel1("3" + y))
                    {
                        if (IsCellPanel1("4" + y)) { return false; }
                    }
                }
            }

            // y < 6 keeps y+4 at 9 or less, and y > 3 keeps y-4 at 0 or more, so for y 4 or 5 both
            // directions are tested. An off-board name such as "010" would match no cell anyway,
            // so these bounds only skip useless lookups.
            if (y < 6)
            {
                if (IsCellPanel1("0" + (y + 1)))
                {
                    if (IsCellPanel1("0" + (y + 2)))
                    {
                        if (IsCellPanel1("0" + (y + 3)))
                        {
                            if (IsCellPanel1("0" + (y + 4))) { return false; }
                        }
                    }
                }
            }

            if (y > 3)
            {
                if (IsCellPanel1("0" + (y - 1)))
                {
                    if (IsCellPanel1("0" + (y - 2)))
                    {
                        if (IsCellPanel1("0" + (y - 3)))
                        {
                            if (IsCellPanel1("0" + (y - 4))) { return false; }
                        }
                    }
                }
            }

        }

        // right column
        else if (x == 9)
        {
            // Column 9 mirrors column 0. The diagonals are at x 8, and the run along x goes toward
            // smaller x (8y to 5y).
            if (IsCellPanel1("8" + (y - 1))) { return false; }
            if (IsCellPanel1("8" + (y + 1))) { return false; }

            if (IsCellPanel1("8" + y))
            {
                if (IsCellPanel1("7" + y))
                {
                    if (IsCellPanel1("6" + y))
                    {
                        if (IsCellPanel1("5" + y)) { return false; }
                    }
                }
            }

            if (y < 6)
            {
                if (IsCellPanel1("9" + (y + 1)))
                {
                    if (IsCellPanel1("9" + (y + 2)))
                    {
                        if (IsCellPanel1("9" + (y + 3)))
                        {
                            if (IsCellPanel1("9" + (y + 4))) { return false; }
                        }
                    }
                }
            }

            if (y > 3)
            {
                if (IsCellPanel1("9" + (y - 1)))
                {
                    if (IsCellPanel1("9" + (y - 2)))
                    {
                        if (IsCellPanel1("9" + (y - 3)))
                        {
                            if (IsCellPanel1("9" + (y - 4))) { return false; }

                        }
                    }
                }
            }
        }

        // upper stroke
        else if (y == 0)
        {
            // Row 0 cells here have x from 1 to 8. Their diagonals are at y 1 on both sides, and
            // the run along y always fits.
            if (IsCellPanel1((x - 1) + "1")) { return false; }
            if (IsCellPanel1((x + 1) + "1")) { return false; }

            if (IsCellPanel1(x + "1"))
            {
                if (IsCellPanel1(x + "2"))
                {
                    if (IsCellPanel1(x + "3"))
                    {
                        if (IsCellPanel1(x + "4")) { return false; }
                    }
                }
            }


            // Same bounds as for y above: x < 6 keeps x+4 on the board, and x > 3 keeps x-4 on it.
            if (x < 6)
            {
                if (IsCellPanel1((x + 1) + "0"))
                {
                    if (IsCellPanel1((x + 2) + "0"))
                    {
                        if (IsCellPanel1((x + 3) + "0"))
                        {
                            if (IsCellPanel1((x + 4) + "0")) { return false; }
                        }
                    }
                }
            }

            if (x > 3)
            {
                if (IsCellPanel1((x - 1) + "0"))
                {
                    if (IsCellPanel1((x - 2) + "0"))
                    {
                        if (IsCellPanel1((x - 3) + "0"))
                        {
                            if (IsCellPanel1((x - 4) + "0")) { return false; }
                        }
                    }
                }
            }
        }

        // lower line
        else if (y == 9)
        {
            // Row 9 mirrors row 0. The diagonals are at y 8, and the run along y goes toward
            // smaller y.
            if (IsCellPanel1((x - 1) + "8")) { return false; }
            if (IsCellPanel1((x + 1) + "8")) { return false; }

            if (IsCellPanel1(x + "8"))
            {
                if (IsCellPanel1(x + "7"))
                {
                    if (IsCellPanel1(x + "6"))
                    {
                        if (IsCellPanel1(x + "5")) { return false; }
                    }
                }
            }

            if (x < 6)
            {
                if (IsCellPanel1((x + 1) + "9"))
                {
                    if (IsCellPanel1((x + 2) + "9"))
                    {
                        if (IsCellPanel1((x + 3) + "9"))
                        {
                            if (IsCellPanel1((x + 4) + "9")) { return false; }
                        }
                    }
                }
            }

            if (x > 3)
            {
                if (IsCellPanel1((x - 1) + "9"))
                {
                    if (IsCellPanel1((x - 2) + "9"))
                    {
                        if (IsCellPanel1((x - 3) + "9"))
                        {
                            if (IsCellPanel1((x - 4) + "9")) { return false; }
                        }
                    }
                }
            }

        }

        // other
        else
        {
            // Interior cells (x and y both 1 to 8) test all four diagonals, then runs in four
            // directions. For example, with 51, 52, 53 and 54 set, a click on 55 fails in the y >
            // 3 block below.
            if (IsCellPanel1((x + 1) + "" + (y - 1))) { return false; }
            if (IsCellPanel1((x + 1) + "" + (y + 1))) { return false; }
            if (IsCellPanel1((x - 1) + "" + (y - 1))) { return false; }
            if (IsCellPanel1((x - 1) + "" + (y + 1))) { return false; }

            if (y < 6)
            {
                if (IsCellPanel1(x + "" + (y + 1)))
                {
                    if (IsCellPanel1(x + "" + (y + 2)))
                    {
                        if (IsCellPanel1(x + "" + (y + 3)))
                        {
                            if (IsCellPanel1(x + "" + (y + 4))) { return false; }
                        }
                    }
                }
            }

            if (y > 3)
            {
                if (IsCellPanel1(x + "" + (y - 1)))
                {
                    if (IsCellPanel1(x + "" + (y - 2)))
                    {
                        if (IsCellPanel1(x + "" + (y - 3)))
                        {
                            if (IsCellPanel1(x + "" + (y - 4))) { return false; }
                        }
                    }
                }
            }


            if (x < 6)
            {
                if (IsCellPanel1((x + 1) + "" + y))
                {
                    if (IsCellPanel1((x + 2) + "" + y))
                    {
                        if (IsCellPanel1((x + 3) + "" + y))
                        {
                            if (IsCellPanel1((x + 4) + "" + y)) { return false; }
                        }
                    }
                }
            }

            if (x > 3)
            {
                if (IsCellPanel1((x - 1) + "" + y))
                {
                    if (IsCellPanel1((x - 2) + "" + y))
                    {
                        if (IsCellPanel1((x - 3) + "" + y))
                        {
                            if (IsCellPanel1((x - 4) + "" + y)) { return false; }
                        }
                    }
                }
            }
        }

        // Passing every test means the cell may be set.
        return true;

    }//***********************************************************************  

    //*********************************************************************** 
    // true - is 
    private static bool IsCellPanel1(string coord)
    {
        // Scans all 100 records on every call, so one click leads to many full scans through
        // CheckCellPanel1 and MarkErrCellPanel1. A coordinate off the board, such as "0-1" or
        // "010", matches no name and gives false.
        foreach (ACL item in CPanel1.LstC)
        {
            if ((item.t != null) && item.text.Replace("P1:", null) == coord) { return true; }
        }
        return false;

    }//***********************************************************************  

    //*********************************************************************** 
    private static void MarkErrCellPanel1()
    {
        // Holds 1 for each index x*10+y already visited or assigned to a ship, so every ship is
        // counted once.
        byte[] baMarked = new byte[100];
        // Counters of ships with one to four cells. The fleet is valid only with exactly 4, 3, 2
        // and 1 of them.
        int Num1 = 0;
        int Num2 = 0;
        int Num3 = 0;
        int Num4 = 0;
        bool fErr = false;

        // CreatePanel1 builds the cells row by row (00, 10, 20 … 90, 01 …). In that order, the
        // first cell met of a horizontal ship is its leftmost one and of a vertical ship its top
        // one. That is why the Is*by* helpers only look toward larger x or larger y.
        foreach (ACL item in CPanel1.LstC)
        {
            string ss = item.text.Replace("P1:", null);
            int x = Convert.ToInt32(ss.Substring(0, 1));
            int y = Convert.ToInt32(ss.Substring(1, 1));

                // Cells already visited or already part of a counted ship are skipped.
                if (baMarked[Convert.ToInt32(x.ToString() + y)] == 1) { continue; }

                if (IsCellPanel1(x.ToString() + y))
                {
                    // x < 7 leaves room for x+3. At x 7 only three-cell runs fit, at x 8 only two,
                    // and at x 9 none, so no horizontal test is made there.
                    if (x < 7)
                    {
                        // Horizontal runs are tried longest first, and a match marks all of its
                        // cells in baMarked. Finding one more ship of a size already at its limit
                        // paints the current cell violet, sets fErr and ends the scan, and
                        // continue moves on after a counted horizontal ship.
                        if (Is4byXCellPanel1(x, y, baMarked))
                        {
                            if (Num4 == 1) { GO.SetSprite(GO.ColorDarkViolet, item.k as GameObject); fErr = true; break; }
                            else { Num4++; continue; }
                        }
                        else if (Is3byXCellPanel1(x, y, baMarked))
                        {
                            if (Num3 == 2) { GO.SetSprite(GO.ColorDarkViolet, item.k as GameObject); fErr = true; break; }
                            else { Num3++; continue; }
                        }
                        else if (Is2byXCellPanel1(x, y, baMarked))
                        {
                            if (Num2 == 3) { GO.SetSprite(GO.ColorDarkViolet, item.k as GameObject); fErr = true; break; }
                            else { Num2++; continue; }
                        }
                    }
                    else if (x == 7)
                    {
                        if (Is3byXCellPanel1(x, y, baMarked))
                        {
                            if (Num3 == 2) { GO.SetSprite(GO.ColorDarkViolet, item.k as GameObject); fErr = true; break; }
                            else { Num3++; continue; }
                        }
                        else if (Is2byXCellPanel1(x, y, baMarked))
                        {
                            if (Num2 == 3) { GO.SetSprite(GO.ColorDarkViolet, item.k as GameObject); fErr = true; break; }
                            else { Num2++; continue; }
                        }
                    }
                    else if (x == 8)
                    {
                        if (Is2byXCellPanel1(x, y, baMarked))
                        {
                            if (Num2 == 3) { GO.SetSprite(GO.ColorDarkViolet, item.k as GameObject); fErr = true; break; }
                            else { Num2++; continue; }
                        }
                    }


                    // When no horizontal ship starts here, the cell is tested vertically, again
                    // longest first with the same room rules. A lone cell counts as a one-cell
                    // ship through Is1CellPanel1.
                    if (y < 7)
                    {
                        if (Is4byYCellPanel1(x, y, baMarked))
                        {
                            if (Num4 == 1) { GO.SetSprite(GO.ColorDarkViolet, item.k as GameObject); fErr = true; break; }
                            else { Num4++; }
                        }
                        else if (Is3byYCellPanel1(x, y, baMarked))
                        {
                            if (Num3 == 2) { GO.SetSprite(GO.ColorDarkViolet, item.k as GameObject); fErr = true; break; }
                            else { Num3++; }
                        }
                        else if (Is2byYCellPanel1(x, y, baMarked))
                        {
                            if (Num2 == 3) { GO.SetSprite(GO.ColorDarkViolet, item.k as GameObject); fErr = true; break; }
                            else { Num2++; }
                        }
                        else if (Is1CellPanel1(x, y, baMarked))
                        {
                            // Four one-cell ships is the limit. A fifth paints this cell violet,
                            // like the other overflows.
                            if (Num1 == 4) { GO.SetSprite(GO.ColorDarkViolet, item.k as GameObject); fErr = true; break; }
                            else { Num1++; }
                        }
                    }
                    else if (y == 7)
                    {
                        if (Is3byYCellPanel1(x, y, baMarked))
                        {
                            if (Num3 == 2) { GO.SetSprite(GO.ColorDarkViolet, item.k as GameObject); fErr = true; break; }
                            else { Num3++; }
                        }
                        else if (Is2byYCellPanel1(x, y, baMarked))
                        {
                            if (Num2 == 3) { GO.SetSprite(GO.ColorDarkViolet, item.k as GameObject); fErr = true; break; }
                            else { Num2++; }
                        }
                        else if (Is1CellPanel1(x, y, baMarked))
                        {
                            if (Num1 == 4) { GO.SetSprite(GO.ColorDarkViolet, item.k as GameObject); fErr = true; break; }
                            else { Num1++; }
                        }
                    }
                    else if (y == 8)
                    {
                        if (Is2byYCellPanel1(x, y, baMarked))
                        {
                            if (Num2 == 3) { GO.SetSprite(GO.ColorDarkViolet, item.k as GameObject); fErr = true; break; }
                            else { Num2++; }
                        }
                        else if (Is1CellPanel1(x, y, baMarked))
                        {
                            if (Num1 == 4) { GO.SetSprite(GO.ColorDarkViolet, item.k as GameObject); fErr = true; break; }
                            else { Num1++; }
                        }

                    }
                    else if (y == 9)
                    {
                        // At row 9 nothing fits below, so only a one-cell ship can start here.
                        if (Is1CellPanel1(x, y, baMarked))
                        {
                            if (Num1 == 4) { GO.SetSprite(GO.ColorDarkViolet, item.k as GameObject); fErr = true; break; }
                            else { Num1++; }
                        }
                    }
                }
                else { baMarked[Convert.ToInt32(x.ToString() + y)] = 1; }
        }

        // For example, sizes 4, 3, 3, 2, 2, 2, 1, 1, 1, 1 give "OK". A missing ship leaves its
        // counter short and gives "Error" without painting any cell, and Panel2 accepts shots only
        // while this is "OK".
        if ((Num1 == 4) && (Num2 == 3) && (Num3 == 2) && (Num4 == 1) && (!fErr)) { CPanel1.text = "OK"; }
        else { CPanel1.text = "Error"; }

    }//***********************************************************************  

    //*********************************************************************** 
    // x,y - number cell 0-9
    private static bool Is1CellPanel1(int x, int y, byte[] baMarked)
    {
        // Is two
        if (IsCellPanel1(x.ToString() + y))
        {
            // MarkErrCellPanel1 calls this only for a set cell, so there it always marks the index
            // and returns true.
            baMarked[Convert.ToInt32(x.ToString() + y)] = 1;
            return true;
        }

        return false;

    }//***********************************************************************  

    //*********************************************************************** 
    private static bool Is2byXCellPanel1(int x, int y, byte[] baMarked)
    {
        // Tests x and x+1 in row y, and marks both only when both are set. For x 3, y 5 it checks
        // "35" and "45" and marks indices 35 and 45.
        if (IsCellPanel1(x.ToString() + y))
        {
            if (IsCellPanel1((x + 1) + "" + y))
            {
                baMarked[Convert.ToInt32(x.ToString() + y)] = 1;
                baMarked[Convert.ToInt32((x + 1) + "" + y)] = 1;
                return true;
            }
        }
        return false;

    }//***********************************************************************  

    //*********************************************************************** 
    private static bool Is3byXCellPanel1(int x, int y, byte[] baMarked)
    {
        // Same as Is2byXCellPanel1 with three cells. The caller only uses it for x up to 7, so x+2
        // stays on the board.
        if (IsCellPanel1(x.ToString() + y))
        {
            if (IsCellPanel1((x + 1) + "" + y))
            {
                if (IsCellPanel1((x + 2) + "" + y))
                {
                    baMarked[Convert.ToInt32(x.ToString() + y)] = 1;
                    baMarked[Convert.ToInt32((x + 1) + "" + y)] = 1;
                    baMarked[Convert.ToInt32((x + 2) + "" + y)] = 1;
                    return true;

                }
            }
        }
        return false;

    }//***********************************************************************  

    //*********************************************************************** 
    private static bool Is4byXCellPanel1(int x, int y, byte[] baMarked)
    {
        // Four cells along x. The caller only uses it for x below 7, so x+3 stays on the board.
        if (IsCellPanel1(x.ToString() + y))
        {
            if (IsCellPanel1((x + 1) + "" + y))
            {
                if (IsCellPanel1((x + 2) + "" + y))
                {
                    if (IsCellPanel1((x + 3) + "" + y))
                    {
                        baMarked[Convert.ToInt32(x.ToString() + y)] = 1;
                        baMarked[Convert.ToInt32((x + 1) + "" + y)] = 1;
                        baMarked[Convert.ToInt32((x + 2) + "" + y)] = 1;
                        baMarked[Convert.ToInt32((x + 3) + "" + y)] = 1;
                        return true;

                    }
                }
            }
        }
        return false;

    }//***********************************************************************  

    //*********************************************************************** 
    private static bool Is2byYCellPanel1(int x, int y, byte[] baMarked)
    {
        // Tests y and y+1 in column x. For x 6, y 2 it checks "62" and "63". The caller only uses
        // it for y up to 8.
        if (IsCellPanel1(x.ToString() + y))
        {
            if (IsCellPanel1(x + "" + (y + 1)))
            {
                baMarked[Convert.ToInt32(x.ToString() + y)] = 1;
                baMarked[Convert.ToInt32(x + "" + (y + 1))] = 1;
                return true;
            }
        }
        return false;

    }//***********************************************************************  

    //*********************************************************************** 
    private static bool Is3byYCellPanel1(int x, int y, byte[] baMarked)
    {
        // Three cells along y. The caller only uses it for y up to 7.
        if (IsCellPanel1(x.ToString() + y))
        {
            if (IsCellPanel1(x + "" + (y + 1)))
            {
                if (IsCellPanel1(x + "" + (y + 2)))
                {
                    baMarked[Convert.ToInt32(x.ToString() + y)] = 1;
                    baMarked[Convert.ToInt32(x + "" + (y + 1))] = 1;
                    baMarked[Convert.ToInt32(x + "" + (y + 2))] = 1;
                    return true;
                }
            }
        }
        return false;

    }//***********************************************************************  

    //*********************************************************************** 
    private static bool Is4byYCellPanel1(int x, int y, byte[] baMarked)
    {
        // Four cells along y. The caller only uses it for y below 7.
        if (IsCellPanel1(x.ToString() + y))
        {
            if (IsCellPanel1(x + "" + (y + 1)))
            {
                if (IsCellPanel1(x + "" + (y + 2)))
                {
                    if (IsCellPanel1(x + "" + (y + 3)))
                    {
                        baMarked[Convert.ToInt32(x.ToString() + y)] = 1;
                        baMarked[Convert.ToInt32(x + "" + (y + 1))] = 1;
                        baMarked[Convert.ToInt32(x + "" + (y + 2))] = 1;
                        baMarked[Convert.ToInt32(x + "" + (y + 3))] = 1;
                        return true;
                    }
                }
            }
        }
        return false;

    }//***********************************************************************  



    //*********************************************************************** 
    // Panel2
    private static void Panel2(GameObject go)
    {
        // Once either side has won, clicks on the opponent board do nothing.
        if (fStop) { return; }

        // Linear search by full name, such as "P2:47". A name without a matching record is
        // ignored.
        foreach (ACL item in CPanel2.LstC)
        {
            if (item.text == go.name)
            {
                Panel2(item);
                break;
            }
        }

    }//***********************************************************************  

    //*********************************************************************** 
    private static void Panel2(ACL Ccell)
    {
        // Shots are refused until the player's fleet check says "OK", so a battle cannot start
        // with an incomplete fleet.
        if ((CPanel1.text != "OK") || (CPanel1.text == null)) { return; }

        if (!battle)
        {
            // The first accepted shot starts the battle. It locks Panel1, recolours the separator
            // and draws a fresh opponent layout.
            battle = true;
            GO.SetSprite(GO.ColorDarkViolet, lineGO);
            SetCellPanel2();
        }

        // A null t means this cell has not been shot. A second click on the same cell costs no
        // shot and triggers no reply.
        if (Ccell.t == null)
        {
            // add count
            count++;
            // The counter is updated before the hit test, so every accepted shot is counted, hit
            // or miss.
            SetCount();

            // Reset for every shot and set only when the cell matches a live ship entry.
            bool kill = false;

            // is answer
            byte cellClick = Convert.ToByte(Ccell.text.Replace("P2:", null));
            // The name "P2:47" becomes byte 47, the same x*10+y encoding as baCellPanel2. A
            // matching entry is overwritten with 255, so it cannot match again and CheckWin can
            // count it.
            for (int i = 0; i < baCellPanel2.Length; i++)
            {
                if (baCellPanel2[i] != 255)
                {
                    if (cellClick == baCellPanel2[i])
                    {
                        baCellPanel2[i] = 255;
                        kill = true;
                        break;
                    }
                }
            }

            // A hit paints the cell violet and places a red marker; a miss only places a sun
            // marker. Both markers sit at the cell's own position.
            if (kill)
            {
                GO.SetSprite(GO.ColorDarkViolet, Ccell.k as GameObject);
                SetHeapRed((Ccell.k as GameObject).transform.position);
            }
            else { SetHeapSun((Ccell.k as GameObject).transform.position); }

            // On the 20th hit the method returns before t is set and before stage changes, so the
            // computer does not shoot back and fStop blocks further clicks.
            if (CheckWin()) { return; }


            // Stage "1" makes the Stage call later in this same Update run Answer, so the computer
            // replies in the same frame.
            Ccell.t = "0";
            stage = "1";
        }

    }//***********************************************************************  

    //*********************************************************************** 
    private static void SetCellPanel2()
    {
        // Res.pack is read as consecutive 20-byte layouts. The int overload of Random.Range
        // excludes its upper bound, so with 60 bytes numLevel is 0, 1 or 2 and the copy starts at
        // byte 0, 20 or 40.
        int numLevel = UnityEngine.Random.Range(0, Res.pack.Length / 20);
        // A new array is made for each battle, because hits overwrite its entries with 255.
        baCellPanel2 = new byte[20];
        for (int i = 0; i < 20; i++)
        {
            baCellPanel2[i] = Res.pack[numLevel * 20 + i];
        }

    }//***********************************************************************  





    //*********************************************************************** 
    private static void Answer()
    {
        int numAnswer = 0;

        // The loop repeats until it lands on a cell that was never shot (255). Only its first pass
        // can use recommCoord or last_targetCoord, because both are cleared inside it, so any
        // retry falls back to a random index from 0 to 99.
        do
        {
            // go targetCoord
            if (recommCoord != 255)
            {
                // A recommendation from RecommCoord takes priority and is used once. Clearing
                // last_targetCoord stops a later jump from the same hit.
                numAnswer = recommCoord;
                recommCoord = 255;
                last_targetCoord = -1;
            }

            // go last_targetCoord
            else if (last_targetCoord != -1)
            {
                // numChange picks one of four directions, and num is 2 or 3 because the upper
                // bound is excluded. ±num moves along the row digit y, and ±num*10 moves along the
                // column digit x. From 45, numChange 2 with num 3 gives 75.
                int numChange = UnityEngine.Random.Range(0, 4);
                int num = UnityEngine.Random.Range(2, 4);
                if (numChange == 0)
                {
                    numAnswer = last_targetCoord + num;
                }
                else if (numChange == 1)
                {
                    numAnswer = last_targetCoord - num;
                }
                else if (numChange == 2)
                {
                    numAnswer = last_targetCoord + (num * 10);
                }
                else if (numChange == 3)
                {
                    numAnswer = last_targetCoord - (num * 10);
                }

                // A result outside 0 to 99 is replaced by a random index. The loop condition then
                // decides whether it is used.
                if ((numAnswer < 0) || (numAnswer > 99)) { numAnswer = UnityEngine.Random.Range(0, 100); }

                last_targetCoord = -1;
            }

            else
            {
                // With no hit to follow, the shot is a plain random index.
                numAnswer = UnityEngine.Random.Range(0, 100);
            }
        }
        while (baAnswer[numAnswer] != 255);


        // is cell
        string ss = Convert.ToString(numAnswer).PadLeft(2, '0');
        // x is the tens digit and y the units digit, and the marker position uses Panel1's layout.
        // Index 37 gives (-2 + 1.38, 4.05 - 3.22) = (-0.62, 0.83) with z 1, so the marker placed
        // at z 0 draws over the cells at z 3.
        int x = Convert.ToInt32(ss.Substring(0, 1));
        int y = Convert.ToInt32(ss.Substring(1, 1));
        Vector3 pos = new Vector3(xPanel1 + (d * x), yPanel1 - (d * y), 1f);
        // A record is returned only if the player set that cell, so a non-null result is a hit.
        ACL Ccell = SearchCellPanel1(ss);
        // Cleared first, so after a miss Stage2 receives -1.
        targetCoord = -1;

        // is
        if (Ccell != null)
        {
            SetHeapRed(pos);
            // 0 records the hit for OptimizeAnswer, RecommCoord and CheckAnswer, and targetCoord
            // passes it to Stage2.
            baAnswer[numAnswer] = 0;
            targetCoord = numAnswer;
        }

        // is free
        else 
        { 
            SetHeapSun(pos);
            // 2 records a miss. Any value other than 255 keeps Answer from choosing this cell
            // again.
            baAnswer[numAnswer] = 2;
        }

        // refr
        if (CheckAnswer()) { stage = "3"; }
        else { stage = "2"; }

    }//***********************************************************************  



    //*********************************************************************** 
    private static void ClearAnswer()
    {
        // 255 means never shot. Start and Refr call this before a game.
        for (int i = 0; i < baAnswer.Length; i++) { baAnswer[i] = 255; }

    }//***********************************************************************  

    //*********************************************************************** 
    private static ACL SearchCellPanel1(string coord)
    {
        // Same test as IsCellPanel1, but returns the record so Answer can tell a hit by non-null.
        foreach (ACL item in CPanel1.LstC)
        {
            if ((item.t != null) && item.text.Replace("P1:", null) == coord) { return item; }
        }

        return null;

    }//***********************************************************************  

    //*********************************************************************** 
    private static bool CheckAnswer()
    {
        // Counts hits recorded in baAnswer. The fleet has 4 + 2*3 + 3*2 + 4 = 20 cells, so 20 hits
        // means every player ship is sunk; this also sets fStop and recolours the separator.
        // Answer then moves straight to stage "3" and skips the analysis.
        int num = 0;
        foreach (byte item in baAnswer) { if (item == 0) { num++; } }

        if (num == 20) { fStop = true; GO.SetSprite(GO.ColorDarkBlue, lineGO); return true; }

        return false;

    }//***********************************************************************  





    //*********************************************************************** 
    private static bool CheckWin()
    {
        // check win
        int num = 0;
        // Each hit on Panel2 sets one entry to 255, so 20 such entries means every opponent cell
        // was hit.
        for (int i = 0; i < baCellPanel2.Length; i++)
        {
            if (baCellPanel2[i] == 255) { num++; }
        }
        if (num == 20) { Win(); return true; }

        return false;

    }//***********************************************************************  





    //*********************************************************************** 
    private static void OptimizeAnswer()
    {
        // Marks untried cells as 1 when the hits so far show they cannot hold a ship, in up to
        // four passes. Each later pass runs only when the one before recorded exactly as many runs
        // as the fleet has ships of that size: one four-cell, two three-cell, three two-cell.
        // zeroAnswer collects the starting cell of every four-hit run found.
        List<byte> zeroAnswer = new List<byte>();

        // 2 checker
        for (int i = 0; i < baAnswer.Length; i++)
        {
            // Only hits matter. Untried cells are skipped here, and each branch's own test also
            // skips misses (2) and excluded cells (1).
            if (baAnswer[i] == 255) { continue; } // no growr

            // Index 47 becomes "47", so x is 4 and y is 7.
            string ss = Convert.ToString(i).PadLeft(2, '0');
            int x = Convert.ToInt32(ss.Substring(0, 1));
            int y = Convert.ToInt32(ss.Substring(1, 1));

            // Corner 00 has the single diagonal 11 and runs toward larger x and larger y only.
            if (x == 0 && y == 0) // left upper angle
            {
                if (baAnswer[0] == 0) // answer grey
                {
                    // A hit's diagonal neighbours are excluded, because placement through
                    // CheckCellPanel1 never lets ships touch at corners.
                    if (baAnswer[11] == 255) { MarkAnswer(11); }

                    // Hits at 00, 10, 20 and 30 form a four-cell ship, so the untried fifth cell
                    // 40 is excluded and 00 is recorded as its start.
                    if (baAnswer[10] == 0 && baAnswer[20] == 0 && baAnswer[30] == 0 && baAnswer[40] == 255)
                    {
                        MarkAnswer(40);
                        zeroAnswer.Add(0);
                    }

                    if (baAnswer[1] == 0 && baAnswer[2] == 0 && baAnswer[3] == 0 && baAnswer[4] == 255)
                    {
                        MarkAnswer(4);
                        zeroAnswer.Add(0);
                    }
                }
            }

            else if (x == 0 && y == 9) // left lower angle
            {
                // Corner 09 mirrors 00, with diagonal 18 and runs toward larger x and smaller y.
                if (baAnswer[9] == 0) // answer grey
                {
                    if (baAnswer[18] == 255) { MarkAnswer(18); }

                    if (baAnswer[19] == 0 && baAnswer[29] == 0 && baAnswer[39] == 0 && baAnswer[49] == 255)
                    {
                        MarkAnswer(49);
                        zeroAnswer.Add(9);
                    }

                    if (baAnswer[8] == 0 && baAnswer[7] == 0 && baAnswer[6] == 0 && baAnswer[5] == 255)
                    {
                        MarkAnswer(5);
                        zeroAnswer.Add(9);
                    }
                }
            }

            else if (x == 9 && y == 0) // right upper angle
            {
                // Corner 90 has diagonal 81 and runs toward smaller x and larger y.
                if (baAnswer[90] == 0) // answer grey
                {
                    if (baAnswer[81] == 255) { MarkAnswer(81); }

                    if (baAnswer[80] == 0 && baAnswer[70] == 0 && baAnswer[60] == 0 && baAnswer[50] == 255)
                    {
                        MarkAnswer(50);
                        zeroAnswer.Add(90);
                    }

                    if (baAnswer[91] == 0 && baAnswer[92] == 0 && baAnswer[93] == 0 && baAnswer[94] == 255)
                    {
                        MarkAnswer(94);
                        zeroAnswer.Add(90);
                    }
                }
            }

            else if (x == 9 && y == 9) // right lower angle
            {
                // Corner 99 has diagonal 88 and runs toward smaller x and smaller y.
                if (baAnswer[99] == 0) // answer grey
                {
                    if (baAnswer[88] == 255) { MarkAnswer(88); }

                    if (baAnswer[89] == 0 && baAnswer[79] == 0 && baAnswer[69] == 0 && baAnswer[59] == 255)
                    {
                        MarkAnswer(59);
                        zeroAnswer.Add(99);
                    }

                    if (baAnswer[98] == 0 && baAnswer[97] == 0 && baAnswer[96] == 0 && baAnswer[95] == 255)
                    {
                        MarkAnswer(95);
                        zeroAnswer.Add(99);
                    }
                }
            }

            else if (x == 0) // left stroke
            {
                // Column 0 cells here have y from 1 to 8. Convert.ToByte("0" + y) is just y, and
                // "1" + (y - 1) is 10 + y - 1. The run toward larger x needs no bound, and the
                // runs along y use y < 6 and y > 3 so that y±4 stays on the board.
                if (baAnswer[Convert.ToByte("0" + y)] == 0) // answer grey
                {
                    if (baAnswer[Convert.ToByte("1" + (y - 1))] == 255) { MarkAnswer(Convert.ToByte("1" + (y - 1))); }  //2
                    if (baAnswer[Convert.ToByte("1" + (y + 1))] == 255) { MarkAnswer(Convert.ToByte("1" + (y + 1))); }  //3

                    if (baAnswer[Convert.ToByte("1" + y)] == 0 && baAnswer[Convert.ToByte("2" + y)] == 0 &&     // 1
                       baAnswer[Convert.ToByte("3" + y)] == 0 && baAnswer[Convert.ToByte("4" + y)] == 255)      // 4
                    {
                        MarkAnswer(Convert.ToByte("4" + y));
                        zeroAnswer.Add(Convert.ToByte("0" + y));

                    }

                    if (y < 6)
                    {
                        if (baAnswer[Convert.ToByte("0" + (y + 1))] == 0 && baAnswer[Convert.ToByte("0" + (y + 2))] == 0 && // 1 2
                            baAnswer[Convert.ToByte("0" + (y + 3))] == 0 && baAnswer[Convert.ToByte("0" + (y + 4))] == 255) // 3 4
                        {
                            MarkAnswer(Convert.ToByte("0" + (y + 4)));
                            zeroAnswer.Add(Convert.ToByte("0" + y));
                        }
                    }

                    if (y > 3)
                    {
                        if (baAnswer[Convert.ToByte("0" + (y - 1))] == 0 && baAnswer[Convert.ToByte("0" + (y - 2))] == 0 && // 1 2
                            baAnswer[Convert.ToByte("0" + (y - 3))] == 0 && baAnswer[Convert.ToByte("0" + (y - 4))] == 255) // 3 4
                        {
                            MarkAnswer(Convert.ToByte("0" + (y - 4)));
                            zeroAnswer.Add(Convert.ToByte("0" + y));
                        }
                    }
                }
            }

            else if (x == 9) // right stroke
            {
                // Column 9 mirrors column 0, with diagonals at x 8 and the run along x toward
                // smaller x.
                if (baAnswer[Convert.ToByte("9" + y)] == 0) // answer grey
                {
                    if (baAnswer[Convert.ToByte("8" + (y - 1))] == 255) { MarkAnswer(Convert.ToByte("8" + (y - 1))); }  //2
                    if (baAnswer[Convert.ToByte("8" + (y + 1))] == 255) { MarkAnswer(Convert.ToByte("8" + (y + 1))); }  //3

                    if (baAnswer[Convert.ToByte("8" + y)] == 0 && baAnswer[Convert.ToByte("7" + y)] == 0 && // 1
                        baAnswer[Convert.ToByte("6" + y)] == 0 && baAnswer[Convert.ToByte("5" + y)] == 255) // 4
                    {
                        MarkAnswer(Convert.ToByte("5" + y));
                        zeroAnswer.Add(Convert.ToByte("9" + y));
                    }

                    if (y < 6)
                    {
                        if (baAnswer[Convert.ToByte("9" + (y + 1))] == 0 && baAnswer[Convert.ToByte("9" + (y + 2))] == 0 && // 1 2
                            baAnswer[Convert.ToByte("9" + (y + 3))] == 0 && baAnswer[Convert.ToByte("9" + (y + 4))] == 255) // 3 4
                        {
                            MarkAnswer(Convert.ToByte("9" + (y + 4)));
                            zeroAnswer.Add(Convert.ToByte("9" + y));
                        }
                    }

                    if (y > 3)
                    {
                        if (baAnswer[Convert.ToByte("9" + (y - 1))] == 0 && baAnswer[Convert.ToByte("9" + (y - 2))] == 0 && // 1 2
                            baAnswer[Convert.ToByte("9" + (y - 3))] == 0 && baAnswer[Convert.ToByte("9" + (y - 4))] == 255) // 3 4
                        {
                            MarkAnswer(Convert.ToByte("9" + (y - 4)));
                            zeroAnswer.Add(Convert.ToByte("9" + y));
                        }
                    }
                }
            }

            else if (y == 0) // upper stroke
            {
                // Row 0 cells here have x from 1 to 8. The diagonals are at y 1, the run along y
                // always fits, and the runs along x are bounded by x < 6 and x > 3.
                if (baAnswer[Convert.ToByte(x + "0")] == 0) // answer grey
                {
                    if (baAnswer[Convert.ToByte((x + 1) + "1")] == 255) { MarkAnswer(Convert.ToByte((x + 1) + "1")); }  //2
                    if (baAnswer[Convert.ToByte((x - 1) + "1")] == 255) { MarkAnswer(Convert.ToByte((x - 1) + "1")); }  //3

                    if (baAnswer[Convert.ToByte(x + "1")] == 0 && baAnswer[Convert.ToByte(x + "2")] == 0 && // 1
                        baAnswer[Convert.ToByte(x + "3")] == 0 && baAnswer[Convert.ToByte(x + "4")] == 255) // 4
                    {
                        MarkAnswer(Convert.ToByte(x + "4"));
                        zeroAnswer.Add(Convert.ToByte(x + "0"));
                    }

                    if (x < 6)
                    {
                        if (baAnswer[Convert.ToByte((x + 1) + "0")] == 0 && baAnswer[Convert.ToByte((x + 2) + "0")] == 0 && // 1 2
                            baAnswer[Convert.ToByte((x + 3) + "0")] == 0 && baAnswer[Convert.ToByte((x + 4) + "0")] == 255) // 3 4
                        {
                            MarkAnswer(Convert.ToByte((x + 4) + "0"));
                            zeroAnswer.Add(Convert.ToByte(x + "0"));
                        }
                    }
                    if (x > 3)
                    {
                        if (baAnswer[Convert.ToByte((x - 1) + "0")] == 0 && baAnswer[Convert.ToByte((x - 2) + "0")] == 0 && // 1 2
                            baAnswer[Convert.ToByte((x - 3) + "0")] == 0 && baAnswer[Convert.ToByte((x - 4) + "0")] == 255) // 3 4
                        {
                            MarkAnswer(Convert.ToByte((x - 4) + "0"));
                            zeroAnswer.Add(Convert.ToByte(x + "0"));
                        }
                    }
                }
            }

            else if (y == 9) // lower stroke
            {
                // Row 9 mirrors row 0, with diagonals at y 8 and the run along y toward smaller y.
                if (baAnswer[Convert.ToByte(x + "9")] == 0) // answer grey
                {
                    if (baAnswer[Convert.ToByte((x + 1) + "8")] == 255) { MarkAnswer(Convert.ToByte((x + 1) + "8")); }  //2
                    if (baAnswer[Convert.ToByte((x - 1) + "8")] == 255) { MarkAnswer(Convert.ToByte((x - 1) + "8")); }  //3

                    if (baAnswer[Convert.ToByte(x + "8")] == 0 && baAnswer[Convert.ToByte(x + "7")] == 0 && // 1
                        baAnswer[Convert.ToByte(x + "6")] == 0 && baAnswer[Convert.ToByte(x + "5")] == 255) // 4
                    {
                        MarkAnswer(Convert.ToByte(x + "5"));
                        zeroAnswer.Add(Convert.ToByte(x + "9"));
                    }

                    if (x < 6)
                    {
                        if (baAnswer[Convert.ToByte((x + 1) + "9")] == 0 && baAnswer[Convert.ToByte((x + 2) + "9")] == 0 && // 1 2
                            baAnswer[Convert.ToByte((x + 3) + "9")] == 0 && baAnswer[Convert.ToByte((x + 4) + "9")] == 255) // 3 4
                        {
                            MarkAnswer(Convert.ToByte((x + 4) + "9"));
                            zeroAnswer.Add(Convert.ToByte(x + "9"));
                        }
                    }

                    if (x > 3)
                    {
                        if (baAnswer[Convert.ToByte((x - 1) + "9")] == 0 && baAnswer[Convert.ToByte((x - 2) + "9")] == 0 && // 1 2
                            baAnswer[Convert.ToByte((x - 3) + "9")] == 0 && baAnswer[Convert.ToByte((x - 4) + "9")] == 255) // 3 4
                        {
                            MarkAnswer(Convert.ToByte((x - 4) + "9"));
                            zeroAnswer.Add(Convert.ToByte(x + "9"));
                        }
                    }
                }
            }

            else // other
            {
                // Interior cells (x and y from 1 to 8) exclude all four diagonals and test runs in
                // four directions.
                if (baAnswer[Convert.ToByte(x + "" + y)] == 0) // answer grey
                {

                    if (baAnswer[Convert.ToByte((x + 1) + "" + (y - 1))] == 255) { MarkAnswer(Convert.ToByte((x + 1) + "" + (y - 1))); }  //2
                    if (baAnswer[Convert.ToByte((x + 1) + "" + (y + 1))] == 255) { MarkAnswer(Convert.ToByte((x + 1) + "" + (y + 1))); }  //3
                    if (baAnswer[Convert.ToByte((x - 1) + "" + (y - 1))] == 255) { MarkAnswer(Convert.ToByte((x - 1) + "" + (y - 1))); }  //4
                    if (baAnswer[Convert.ToByte((x - 1) + "" + (y + 1))] == 255) { MarkAnswer(Convert.ToByte((x - 1) + "" + (y + 1))); }  //5


                    if (y < 6)
                    {
                        // For example, take hits at 44, 45, 46 and 47, with 43 already a miss and
                        // 48 untried. At i 44, y 4 < 6 passes, so 48 becomes 1 and 44 is recorded.
                        // At i 47 the y > 3 test fails, because 43 holds 2, not 255.
                        if (baAnswer[Convert.ToByte(x + "" + (y + 1))] == 0 && baAnswer[Convert.ToByte(x + "" + (y + 2))] == 0 && // 1 2
                            baAnswer[Convert.ToByte(x + "" + (y + 3))] == 0 && baAnswer[Convert.ToByte(x + "" + (y + 4))] == 255) // 3 4
                        {
                            MarkAnswer(Convert.ToByte(x + "" + (y + 4)));
                            zeroAnswer.Add(Convert.ToByte(x + "" + y));
                        }
                    }
                    if (y > 3)
                    {
                        if (baAnswer[Convert.ToByte(x + "" + (y - 1))] == 0 && baAnswer[Convert.ToByte(x + "" + (y - 2))] == 0 && // 1 2
                            baAnswer[Convert.ToByte(x + "" + (y - 3))] == 0 && baAnswer[Convert.ToByte(x + "" + (y - 4))] == 255) // 3 4
                        {
                            MarkAnswer(Convert.ToByte(x + "" + (y - 4)));
                            zeroAnswer.Add(Convert.ToByte(x + "" + y));
                        }
                    }
                    if (x < 6)
                    {
                        if (baAnswer[Convert.ToByte((x + 1) + "" + y)] == 0 && baAnswer[Convert.ToByte((x + 2) + "" + y)] == 0 && // 1 2
                            baAnswer[Convert.ToByte((x + 3) + "" + y)] == 0 && baAnswer[Convert.ToByte((x + 4) + "" + y)] == 255) // 3 4
                        {
                            MarkAnswer(Convert.ToByte((x + 4) + "" + y));
                            zeroAnswer.Add(Convert.ToByte(x + "" + y));
                        }
                    }
                    if (x > 3)
                    {
                        if (baAnswer[Convert.ToByte((x - 1) + "" + y)] == 0 && baAnswer[Convert.ToByte((x - 2) + "" + y)] == 0 && // 1 2
                            baAnswer[Convert.ToByte((x - 3) + "" + y)] == 0 && baAnswer[Convert.ToByte((x - 4) + "" + y)] == 255) // 3 4
                        {
                            MarkAnswer(Convert.ToByte((x - 4) + "" + y));
                            zeroAnswer.Add(Convert.ToByte(x + "" + y));
                        }
                    }

                }
            }
        }



        // 1 checker
        if (zeroAnswer.Count == 1)
        {
            // Second pass, run only when exactly one four-hit start was recorded. A line of three
            // hits that does not start at that cell is taken as a three-cell ship, and the next
            // cell along it is excluded. The bounds move to 7 and 2, because only ±3 has to stay
            // on the board.
            List<byte> zeroAnswer2 = new List<byte>();
            for (int i = 0; i < baAnswer.Length; i++)
            {
                if (baAnswer[i] == 255) { continue; } // no growr

                string ss = Convert.ToString(i).PadLeft(2, '0');
                int x = Convert.ToInt32(ss.Substring(0, 1));
                int y = Convert.ToInt32(ss.Substring(1, 1));

                if (x == 0 && y == 0) // left upper angle
                {
                    if (baAnswer[0] == 0) // answer grey
                    {
                        // MarkAnswer leaves hits and misses unchanged, so excluding a cell that
                        // was already shot has no effect. The start is still recorded either way.
                        if (baAnswer[10] == 0 && baAnswer[20] == 0 && baAnswer[30] == 0 && zeroAnswer[0] != 0) { MarkAnswer(30); zeroAnswer2.Add(0); }
                        if (baAnswer[1] == 0 && baAnswer[2] == 0 && baAnswer[3] == 0 && zeroAnswer[0] != 0) { MarkAnswer(3); zeroAnswer2.Add(0); }
                    }

                }
                else if (x == 0 && y == 9) // left lower angle
                {
                    if (baAnswer[9] == 0) // answer grey
                    {
                        if (baAnswer[19] == 0 && baAnswer[29] == 0 && baAnswer[39] == 0 && zeroAnswer[0] != 9) { MarkAnswer(39); zeroAnswer2.Add(9); }
                        if (baAnswer[8] == 0 && baAnswer[7] == 0 && baAnswer[6] == 0 && zeroAnswer[0] != 9) { MarkAnswer(6); zeroAnswer2.Add(9); }
                    }
                }
                else if (x == 9 && y == 0) // right upper angle
                {
                    if (baAnswer[90] == 0) // answer grey
                    {
                        if (baAnswer[80] == 0 && baAnswer[70] == 0 && baAnswer[60] == 0 && zeroAnswer[0] != 90) { MarkAnswer(60); zeroAnswer2.Add(90); }
                        if (baAnswer[91] == 0 && baAnswer[92] == 0 && baAnswer[93] == 0 && zeroAnswer[0] != 90) { MarkAnswer(93); zeroAnswer2.Add(90); }
                    }
                }
                else if (x == 9 && y == 9) // right lower angle
                {
                    if (baAnswer[99] == 0) // answer grey
                    {
                        if (baAnswer[89] == 0 && baAnswer[79] == 0 && baAnswer[69] == 0 && zeroAnswer[0] != 99) { MarkAnswer(69); zeroAnswer2.Add(99); }
                        if (baAnswer[98] == 0 && baAnswer[97] == 0 && baAnswer[96] == 0 && zeroAnswer[0] != 99) { MarkAnswer(96); zeroAnswer2.Add(99); }
                    }
                }
                else if (x == 0) // left stroke
                {
                    if (baAnswer[Convert.ToByte("0" + y)] == 0) // answer grey
                    {
                        // Unlike the first pass, diagonals are not excluded again here, and the
                        // cell beyond the run is not required to be untried.
                        if (baAnswer[Convert.ToByte("1" + y)] == 0 && baAnswer[Convert.ToByte("2" + y)] == 0 &&     // 1
                                            baAnswer[Convert.ToByte("3" + y)] == 0 && zeroAnswer[0] != Convert.ToByte("0" + y)) //3
                        {
                            MarkAnswer(Convert.ToByte("3" + y));
                            zeroAnswer2.Add(Convert.ToByte("0" + y));
                        }

                        if (y < 7)
                        {
                            if (baAnswer[Convert.ToByte("0" + (y + 1))] == 0 && baAnswer[Convert.ToByte("0" + (y + 2))] == 0 && // 1 2
                                                 baAnswer[Convert.ToByte("0" + (y + 3))] == 0 && zeroAnswer[0] != Convert.ToByte("0" + y)) // 3 
                            {
                                MarkAnswer(Convert.ToByte("0" + (y + 3)));
                                zeroAnswer2.Add(Convert.ToByte("0" + y));
                            }
                        }

                        if (y > 2)
                        {
                            if (baAnswer[Convert.ToByte("0" + (y - 1))] == 0 && baAnswer[Convert.ToByte("0" + (y - 2))] == 0 && // 1 2
                                                 baAnswer[Convert.ToByte("0" + (y - 3))] == 0 && zeroAnswer[0] != Convert.ToByte("0" + y)) // 3 
                            {
                                MarkAnswer(Convert.ToByte("0" + (y - 3)));
                                zeroAnswer2.Add(Convert.ToByte("0" + y));
                            }
                        }
                    }
                }
                else if (x == 9) // right stroke
                {
                    if (baAnswer[Convert.ToByte("9" + y)] == 0) // answer grey
                    {
                        if (baAnswer[Convert.ToByte("8" + y)] == 0 && baAnswer[Convert.ToByte("7" + y)] == 0 && // 1
                                             baAnswer[Convert.ToByte("6" + y)] == 0 && zeroAnswer[0] != Convert.ToByte("9" + y)) // 3
                        {
                            MarkAnswer(Convert.ToByte("6" + y));
                            zeroAnswer2.Add(Convert.ToByte("9" + y));
                        }

                        if (y < 7)
                        {
                            if (baAnswer[Convert.ToByte("9" + (y + 1))] == 0 && baAnswer[Convert.ToByte("9" + (y + 2))] == 0 && // 1 2
                                                 baAnswer[Convert.ToByte("9" + (y + 3))] == 0 && zeroAnswer[0] != Convert.ToByte("9" + y)) // 3 4
                            {
                                MarkAnswer(Convert.ToByte("9" + (y + 3)));
                                zeroAnswer2.Add(Convert.ToByte("9" + y));
                            }
                        }

                        if (y > 2)
                        {
                            if (baAnswer[Convert.ToByte("9" + (y - 1))] == 0 && baAnswer[Convert.ToByte("9" + (y - 2))] == 0 && // 1 2
                                                 baAnswer[Convert.ToByte("9" + (y - 3))] == 0 && zeroAnswer[0] != Convert.ToByte("9" + y)) // 3 4
                            {
                                MarkAnswer(Convert.ToByte("9" + (y - 3)));
                                zeroAnswer2.Add(Convert.ToByte("9" + y));
                            }
                        }
                    }
                }
                else if (y == 0) // upper stroke
                {
                    if (baAnswer[Convert.ToByte(x + "0")] == 0) // answer grey
                    {
                        if (baAnswer[Convert.ToByte(x + "1")] == 0 && baAnswer[Convert.ToByte(x + "2")] == 0 && // 1
                                        baAnswer[Convert.ToByte(x + "3")] == 0 && zeroAnswer[0] != Convert.ToByte(x + "0")) // 3
                        {
                            MarkAnswer(Convert.ToByte(x + "3"));
                            zeroAnswer2.Add(Convert.ToByte(x + "0"));
                        }

                        if (x < 7)
                        {
                            if (baAnswer[Convert.ToByte((x + 1) + "0")] == 0 && baAnswer[Convert.ToByte((x + 2) + "0")] == 0 && // 1 2
                                            baAnswer[Convert.ToByte((x + 3) + "0")] == 0 && zeroAnswer[0] != Convert.ToByte(x + "0")) // 3
                            {
                                MarkAnswer(Convert.ToByte((x + 3) + "0"));
                                zeroAnswer2.Add(Convert.ToByte(x + "0"));
                            }
                        }
                        if (x > 2)
                        {
                            if (baAnswer[Convert.ToByte((x - 1) + "0")] == 0 && baAnswer[Convert.ToByte((x - 2) + "0")] == 0 && // 1 2
                                            baAnswer[Convert.ToByte((x - 3) + "0")] == 0 && zeroAnswer[0] != Convert.ToByte(x + "0")) // 3
                            {
                                MarkAnswer(Convert.ToByte((x - 3) + "0"));
                                zeroAnswer2.Add(Convert.ToByte(x + "0"));
                            }
                        }
                    }
                }
                else if (y == 9) // lower stroke
                {
                    if (baAnswer[Convert.ToByte(x + "9")] == 0) // answer grey
                    {
                        if (baAnswer[Convert.ToByte(x + "8")] == 0 && baAnswer[Convert.ToByte(x + "7")] == 0 && // 1
                                            baAnswer[Convert.ToByte(x + "6")] == 0 && zeroAnswer[0] != Convert.ToByte(x + "9")) // 3 
                        {
                            MarkAnswer(Convert.ToByte(x + "6"));
                            zeroAnswer2.Add(Convert.ToByte(x + "9"));
                        }

                        if (x < 7)
                        {
                            if (baAnswer[Convert.ToByte((x + 1) + "9")] == 0 && baAnswer[Convert.ToByte((x + 2) + "9")] == 0 && // 1 2
                                            baAnswer[Convert.ToByte((x + 3) + "9")] == 0 && zeroAnswer[0] != Convert.ToByte(x + "9")) // 3 4
                            {
                                MarkAnswer(Convert.ToByte((x + 3) + "9"));
                                zeroAnswer2.Add(Convert.ToByte(x + "9"));
                            }
                        }

                        if (x > 2)
                        {
                            if (baAnswer[Convert.ToByte((x - 1) + "9")] == 0 && baAnswer[Convert.ToByte((x - 2) + "9")] == 0 && // 1 2
                                            baAnswer[Convert.ToByte((x - 3) + "9")] == 0 && zeroAnswer[0] != Convert.ToByte(x + "9")) // 3 4
                            {
                                MarkAnswer(Convert.ToByte((x - 3) + "9"));
                                zeroAnswer2.Add(Convert.ToByte(x + "9"));
                            }
                        }
                    }
                }
                else // other
                {
                    if (baAnswer[Convert.ToByte(x + "" + y)] == 0) // answer grey
                    {
                        if (y < 7)
                        {
                            if (baAnswer[Convert.ToByte(x + "" + (y + 1))] == 0 && baAnswer[Convert.ToByte(x + "" + (y + 2))] == 0 && // 1 2
                                                baAnswer[Convert.ToByte(x + "" + (y + 3))] == 0 && zeroAnswer[0] != Convert.ToByte(x + "" + y)) // 3 4
                            {
                                MarkAnswer(Convert.ToByte(x + "" + (y + 3)));
                                zeroAnswer2.Add(Convert.ToByte(x + "" + y));
                            }
                        }

                        if (y > 2)
                        {
                            if (baAnswer[Convert.ToByte(x + "" + (y - 1))] == 0 && baAnswer[Convert.ToByte(x + "" + (y - 2))] == 0 && // 1 2
                                                baAnswer[Convert.ToByte(x + "" + (y - 3))] == 0 && zeroAnswer[0] != Convert.ToByte(x + "" + y)) // 3 4
                            {
                                MarkAnswer(Convert.ToByte(x + "" + (y - 3)));
                                zeroAnswer2.Add(Convert.ToByte(x + "" + y));
                            }
                        }

                        if (x < 7)
                        {
                            if (baAnswer[Convert.ToByte((x + 1) + "" + y)] == 0 && baAnswer[Convert.ToByte((x + 2) + "" + y)] == 0 && // 1 2
                                                baAnswer[Convert.ToByte((x + 3) + "" + y)] == 0 && zeroAnswer[0] != Convert.ToByte(x + "" + y)) // 3 4
                            {
                                MarkAnswer(Convert.ToByte((x + 3) + "" + y));
                                zeroAnswer2.Add(Convert.ToByte(x + "" + y));
                            }
                        }

                        if (x > 2)
                        {
                            if (baAnswer[Convert.ToByte((x - 1) + "" + y)] == 0 && baAnswer[Convert.ToByte((x - 2) + "" + y)] == 0 && // 1 2
                                                baAnswer[Convert.ToByte((x - 3) + "" + y)] == 0 && zeroAnswer[0] != Convert.ToByte(x + "" + y)) // 3 4
                            {
                                MarkAnswer(Convert.ToByte((x - 3) + "" + y));
                                zeroAnswer2.Add(Convert.ToByte(x + "" + y));
                            }
                        }
                    }
                }
            }


            // Third pass, run only when exactly two three-hit starts were recorded. A pair of hits
            // not starting at any recorded cell is taken as a two-cell ship, and the third cell
            // along is excluded, with bounds 8 and 1.
            if (zeroAnswer2.Count == 2)
            {
                List<byte> zeroAnswer3 = new List<byte>();
                for (int i = 0; i < baAnswer.Length; i++)
                {
                    if (baAnswer[i] == 255) { continue; } // no growr

                    string ss = Convert.ToString(i).PadLeft(2, '0');
                    int x = Convert.ToInt32(ss.Substring(0, 1));
                    int y = Convert.ToInt32(ss.Substring(1, 1));

                    if (x == 0 && y == 0) // left upper angle
                    {
                        if (baAnswer[0] == 0) // answer grey
                        {
                            // For corner 00, hits at 10 and 20 after a hit at 00 exclude 20
                            // through MarkAnswer, which changes nothing because 20 is a hit. So
                            // the effect comes only from the start being recorded in zeroAnswer3.
                            if (baAnswer[10] == 0 && baAnswer[20] == 0 && zeroAnswer[0] != 0 && zeroAnswer2[0] != 0 && zeroAnswer2[1] != 0) { MarkAnswer(20); zeroAnswer3.Add(0); }
                            if (baAnswer[1] == 0 && baAnswer[2] == 0 && zeroAnswer[0] != 0 && zeroAnswer2[0] != 0 && zeroAnswer2[1] != 0) { MarkAnswer(2); zeroAnswer3.Add(0); }
                        }

                    }
                    else if (x == 0 && y == 9) // left lower angle
                    {
                        if (baAnswer[9] == 0) // answer grey
                        {
                            if (baAnswer[19] == 0 && baAnswer[29] == 0 && zeroAnswer[0] != 9 && zeroAnswer2[0] != 9 && zeroAnswer2[1] != 9) { MarkAnswer(29); zeroAnswer3.Add(9); }
                            if (baAnswer[8] == 0 && baAnswer[7] == 0 && zeroAnswer[0] != 9 && zeroAnswer2[0] != 9 && zeroAnswer2[1] != 9) { MarkAnswer(7); zeroAnswer3.Add(9); }
                        }
                    }
                    else if (x == 9 && y == 0) // right upper angle
                    {
                        if (baAnswer[90] == 0) // answer grey
                        {
                            if (baAnswer[80] == 0 && baAnswer[70] == 0 && zeroAnswer[0] != 90 && zeroAnswer2[0] != 90 && zeroAnswer2[1] != 90) { MarkAnswer(70); zeroAnswer3.Add(90); }
                            if (baAnswer[91] == 0 && baAnswer[92] == 0 && zeroAnswer[0] != 90 && zeroAnswer2[0] != 90 && zeroAnswer2[1] != 90) { MarkAnswer(92); zeroAnswer3.Add(90); }
                        }
                    }
                    else if (x == 9 && y == 9) // right lower angle
                    {
                        if (baAnswer[99] == 0) // answer grey
                        {
                            if (baAnswer[89] == 0 && baAnswer[79] == 0 && zeroAnswer[0] != 99 && zeroAnswer2[0] != 99 && zeroAnswer2[1] != 99) { MarkAnswer(79); zeroAnswer3.Add(99); }
                            if (baAnswer[98] == 0 && baAnswer[97] == 0 && zeroAnswer[0] != 99 && zeroAnswer2[0] != 99 && zeroAnswer2[1] != 99) { MarkAnswer(97); zeroAnswer3.Add(99); }
                        }
                    }
                    else if (x == 0) // left stroke
                    {
                        if (baAnswer[Convert.ToByte("0" + y)] == 0) // answer grey
                        {
                            // A start is skipped when it matches the single four-cell start or
                            // either three-cell start, so a longer ship already counted is not
                            // counted again as a pair from the same cell.
                            if (baAnswer[Convert.ToByte("1" + y)] == 0 && baAnswer[Convert.ToByte("2" + y)] == 0 && zeroAnswer[0] != Convert.ToByte("0" + y) && zeroAnswer2[0] != Convert.ToByte("0" + y) && zeroAnswer2[1] != Convert.ToByte("0" + y)) { MarkAnswer(Convert.ToByte("2" + y)); zeroAnswer3.Add(Convert.ToByte("0" + y)); }

                            if (y < 8)
                            {
                                if (baAnswer[Convert.ToByte("0" + (y + 1))] == 0 && baAnswer[Convert.ToByte("0" + (y + 2))] == 0 && zeroAnswer[0] != Convert.ToByte("0" + y) && zeroAnswer2[0] != Convert.ToByte("0" + y) && zeroAnswer2[1] != Convert.ToByte("0" + y)) { MarkAnswer(Convert.ToByte("0" + (y + 2))); zeroAnswer3.Add(Convert.ToByte("0" + y)); }
                            }
                            if (y > 1)
                            {
                                if (baAnswer[Convert.ToByte("0" + (y - 1))] == 0 && baAnswer[Convert.ToByte("0" + (y - 2))] == 0 && zeroAnswer[0] != Convert.ToByte("0" + y) && zeroAnswer2[0] != Convert.ToByte("0" + y) && zeroAnswer2[1] != Convert.ToByte("0" + y)) { MarkAnswer(Convert.ToByte("0" + (y - 2))); zeroAnswer3.Add(Convert.ToByte("0" + y)); }
                            }
                        }
                    }
                    else if (x == 9) // right stroke
                    {
                        if (baAnswer[Convert.ToByte("9" + y)] == 0) // answer grey
                        {
                            if (baAnswer[Convert.ToByte("8" + y)] == 0 && baAnswer[Convert.ToByte("7" + y)] == 0 && zeroAnswer[0] != Convert.ToByte("9" + y) && zeroAnswer2[0] != Convert.ToByte("9" + y) && zeroAnswer2[1] != Convert.ToByte("9" + y)) { MarkAnswer(Convert.ToByte("7" + y)); zeroAnswer3.Add(Convert.ToByte("9" + y)); }

                            if (y < 8)
                            {
                                if (baAnswer[Convert.ToByte("9" + (y + 1))] == 0 && baAnswer[Convert.ToByte("9" + (y + 2))] == 0 && zeroAnswer[0] != Convert.ToByte("9" + y) && zeroAnswer2[0] != Convert.ToByte("9" + y) && zeroAnswer2[1] != Convert.ToByte("9" + y)) { MarkAnswer(Convert.ToByte("9" + (y + 2))); zeroAnswer3.Add(Convert.ToByte("9" + y)); }
                            }
                            if (y > 1)
                            {
                                if (baAnswer[Convert.ToByte("9" + (y - 1))] == 0 && baAnswer[Convert.ToByte("9" + (y - 2))] == 0 && zeroAnswer[0] != Convert.ToByte("9" + y) && zeroAnswer2[0] != Convert.ToByte("9" + y) && zeroAnswer2[1] != Convert.ToByte("9" + y)) { MarkAnswer(Convert.ToByte("9" + (y - 2))); zeroAnswer3.Add(Convert.ToByte("9" + y)); }
                            }
                        }
                    }
                    else if (y == 0) // upper stroke
                    {
                        if (baAnswer[Convert.ToByte(x + "0")] == 0) // answer grey
                        {
                            if (baAnswer[Convert.ToByte(x + "1")] == 0 && baAnswer[Convert.ToByte(x + "2")] == 0 && zeroAnswer[0] != Convert.ToByte(x + "0") && zeroAnswer2[0] != Convert.ToByte(x + "0") && zeroAnswer2[1] != Convert.ToByte(x + "0")) { MarkAnswer(Convert.ToByte(x + "2")); zeroAnswer3.Add(Convert.ToByte(x + "0")); }

                            if (x < 8)
                            {
                                if (baAnswer[Convert.ToByte((x + 1) + "0")] == 0 && baAnswer[Convert.ToByte((x + 2) + "0")] == 0 && zeroAnswer[0] != Convert.ToByte(x + "0") && zeroAnswer2[0] != Convert.ToByte(x + "0") && zeroAnswer2[1] != Convert.ToByte(x + "0")) { MarkAnswer(Convert.ToByte((x + 2) + "0")); zeroAnswer3.Add(Convert.ToByte(x + "0")); }
                            }
                            if (x > 1)
                            {
                                if (baAnswer[Convert.ToByte((x - 1) + "0")] == 0 && baAnswer[Convert.ToByte((x - 2) + "0")] == 0 && zeroAnswer[0] != Convert.ToByte(x + "0") && zeroAnswer2[0] != Convert.ToByte(x + "0") && zeroAnswer2[1] != Convert.ToByte(x + "0")) { MarkAnswer(Convert.ToByte((x - 2) + "0")); zeroAnswer3.Add(Convert.ToByte(x + "0")); }
                            }
                        }
                    }
                    else if (y == 9) // lower stroke
                    {
                        if (baAnswer[Convert.ToByte(x + "9")] == 0) // answer grey
                        {
                            if (baAnswer[Convert.ToByte(x + "8")] == 0 && baAnswer[Convert.ToByte(x + "7")] == 0 && zeroAnswer[0] != Convert.ToByte(x + "9") && zeroAnswer2[0] != Convert.ToByte(x + "9") && zeroAnswer2[1] != Convert.ToByte(x + "9")) { MarkAnswer(Convert.ToByte(x + "7")); zeroAnswer3.Add(Convert.ToByte(x + "9")); }

                            if (x < 8)
                            {
                                if (baAnswer[Convert.ToByte((x + 1) + "9")] == 0 && baAnswer[Convert.ToByte((x + 2) + "9")] == 0 && zeroAnswer[0] != Convert.ToByte(x + "9") && zeroAnswer2[0] != Convert.ToByte(x + "9") && zeroAnswer2[1] != Convert.ToByte(x + "9")) { MarkAnswer(Convert.ToByte((x + 2) + "9")); zeroAnswer3.Add(Convert.ToByte(x + "9")); }
                            }
                            if (x > 1)
                            {
                                if (baAnswer[Convert.ToByte((x - 1) + "9")] == 0 && baAnswer[Convert.ToByte((x - 2) + "9")] == 0 && zeroAnswer[0] != Convert.ToByte(x + "9") && zeroAnswer2[0] != Convert.ToByte(x + "9") && zeroAnswer2[1] != Convert.ToByte(x + "9")) { MarkAnswer(Convert.ToByte((x - 2) + "9")); zeroAnswer3.Add(Convert.ToByte(x + "9")); }
                            }
                        }
                    }
                    else // other
                    {
                        if (baAnswer[Convert.ToByte(x + "" + y)] == 0) // answer grey
                        {
                            if (y < 8)
                            {
                                if (baAnswer[Convert.ToByte(x + "" + (y + 1))] == 0 && baAnswer[Convert.ToByte(x + "" + (y + 2))] == 0 && zeroAnswer[0] != Convert.ToByte(x + "" + y) && zeroAnswer2[0] != Convert.ToByte(x + "" + y) && zeroAnswer2[1] != Convert.ToByte(x + "" + y)) { MarkAnswer(Convert.ToByte(x + "" + (y + 2))); zeroAnswer3.Add(Convert.ToByte(x + "" + y)); }
                            }
                            if (y > 1)
                            {
                                if (baAnswer[Convert.ToByte(x + "" + (y - 1))] == 0 && baAnswer[Convert.ToByte(x + "" + (y - 2))] == 0 && zeroAnswer[0] != Convert.ToByte(x + "" + y) && zeroAnswer2[0] != Convert.ToByte(x + "" + y) && zeroAnswer2[1] != Convert.ToByte(x + "" + y)) { MarkAnswer(Convert.ToByte(x + "" + (y - 2))); zeroAnswer3.Add(Convert.ToByte(x + "" + y)); }
                            }
                            if (x < 8)
                            {
                                if (baAnswer[Convert.ToByte((x + 1) + "" + y)] == 0 && baAnswer[Convert.ToByte((x + 2) + "" + y)] == 0 && zeroAnswer[0] != Convert.ToByte(x + "" + y) && zeroAnswer2[0] != Convert.ToByte(x + "" + y) && zeroAnswer2[1] != Convert.ToByte(x + "" + y)) { MarkAnswer(Convert.ToByte((x + 2) + "" + y)); zeroAnswer3.Add(Convert.ToByte(x + "" + y)); }
                            }

                            if (x > 1)
                            {
                                if (baAnswer[Convert.ToByte((x - 1) + "" + y)] == 0 && baAnswer[Convert.ToByte((x - 2) + "" + y)] == 0 && zeroAnswer[0] != Convert.ToByte(x + "" + y) && zeroAnswer2[0] != Convert.ToByte(x + "" + y) && zeroAnswer2[1] != Convert.ToByte(x + "" + y)) { MarkAnswer(Convert.ToByte((x - 2) + "" + y)); zeroAnswer3.Add(Convert.ToByte(x + "" + y)); }
                            }
                        }
                    }
                }

                // Fourth pass, run only when exactly three two-hit starts were recorded. Every hit
                // that starts none of the recorded runs is taken as a one-cell ship, and all of
                // its side neighbours that exist are excluded.
                if (zeroAnswer3.Count == 3)
                {
                    for (int i = 0; i < baAnswer.Length; i++)
                    {
                        if (baAnswer[i] == 255) { continue; } // no growr

                        string ss = Convert.ToString(i).PadLeft(2, '0');
                        int x = Convert.ToInt32(ss.Substring(0, 1));
                        int y = Convert.ToInt32(ss.Substring(1, 1));

                        if (x == 0 && y == 0) // left upper angle
                        {
                            if (baAnswer[0] == 0) // answer grey
                            {
                                // Corner 00 has only two side neighbours, 10 and 01.
                                if (zeroAnswer[0] != 0 && zeroAnswer2[0] != 0 && zeroAnswer2[1] != 0 && zeroAnswer3[0] != 0 && zeroAnswer3[1] != 0 && zeroAnswer3[2] != 0) { MarkAnswer(10); MarkAnswer(1); }
                            }

                        }
                        else if (x == 0 && y == 9) // left lower angle
                        {
                            if (baAnswer[9] == 0) // answer grey
                            {
                                if (zeroAnswer[0] != 9 && zeroAnswer2[0] != 9 && zeroAnswer2[1] != 9 && zeroAnswer3[0] != 9 && zeroAnswer3[1] != 9 && zeroAnswer3[2] != 9) { MarkAnswer(19); MarkAnswer(8); }
                            }
                        }
                        else if (x == 9 && y == 0) // right upper angle
                        {
                            if (baAnswer[90] == 0) // answer grey
                            {
                                if (zeroAnswer[0] != 90 && zeroAnswer2[0] != 90 && zeroAnswer2[1] != 90 && zeroAnswer3[0] != 90 && zeroAnswer3[1] != 90 && zeroAnswer3[2] != 90) { MarkAnswer(80); MarkAnswer(91); }
                            }
                        }
                        else if (x == 9 && y == 9) // right lower angle
                        {
                            if (baAnswer[99] == 0) // answer grey
                            {
                                if (zeroAnswer[0] != 99 && zeroAnswer2[0] != 99 && zeroAnswer2[1] != 99 && zeroAnswer3[0] != 99 && zeroAnswer3[1] != 99 && zeroAnswer3[2] != 99) { MarkAnswer(89); MarkAnswer(98); }
                            }
                        }
                        else if (x == 0) // left stroke
                        {
                            if (baAnswer[Convert.ToByte("0" + y)] == 0) // answer grey
                            {
                                if (zeroAnswer[0] != Convert.ToByte("0" + y) && zeroAnswer2[0] != Convert.ToByte("0" + y) && zeroAnswer2[1] != Convert.ToByte("0" + y) && zeroAnswer3[0] != Convert.ToByte("0" + y) && zeroAnswer3[1] != Convert.ToByte("0" + y) && zeroAnswer3[2] != Convert.ToByte("0" + y))
                                {
                                    // In column 0, y is from 1 to 8 here, so both 0(y+1) and
                                    // 0(y-1) are on the board, and 1y is the neighbour toward
                                    // larger x.
                                    MarkAnswer(Convert.ToByte("1" + y));
                                    MarkAnswer(Convert.ToByte("0" + (y + 1)));
                                    MarkAnswer(Convert.ToByte("0" + (y - 1)));
                                }
                            }
                        }
                        else if (x == 9) // right stroke
                        {
                            if (baAnswer[Convert.ToByte("9" + y)] == 0) // answer grey
                            {
                                if (zeroAnswer[0] != Convert.ToByte("9" + y) && zeroAnswer2[0] != Convert.ToByte("9" + y) && zeroAnswer2[1] != Convert.ToByte("9" + y) && zeroAnswer3[0] != Convert.ToByte("9" + y) && zeroAnswer3[1] != Convert.ToByte("9" + y) && zeroAnswer3[2] != Convert.ToByte("9" + y))
                                {
                                    MarkAnswer(Convert.ToByte("8" + y));
                                    MarkAnswer(Convert.ToByte("9" + (y + 1)));
                                    MarkAnswer(Convert.ToByte("9" + (y - 1)));
                                }
                            }
                        }
                        else if (y == 0) // upper stroke
                        {
                            if (baAnswer[Convert.ToByte(x + "0")] == 0) // answer grey
                            {
                                if (zeroAnswer[0] != Convert.ToByte(x + "0") && zeroAnswer2[0] != Convert.ToByte(x + "0") && zeroAnswer2[1] != Convert.ToByte(x + "0") && zeroAnswer3[0] != Convert.ToByte(x + "0") && zeroAnswer3[1] != Convert.ToByte(x + "0") && zeroAnswer3[2] != Convert.ToByte(x + "0"))
                                {
                                    MarkAnswer(Convert.ToByte(x + "1"));
                                    MarkAnswer(Convert.ToByte((x + 1) + "0"));
                                    MarkAnswer(Convert.ToByte((x - 1) + "0"));
                                }
                            }
                        }
                        else if (y == 9) // lower stroke
                        {
                            if (baAnswer[Convert.ToByte(x + "9")] == 0) // answer grey
                            {
                                if (zeroAnswer[0] != Convert.ToByte(x + "9") && zeroAnswer2[0] != Convert.ToByte(x + "9") && zeroAnswer2[1] != Convert.ToByte(x + "9") && zeroAnswer3[0] != Convert.ToByte(x + "9") && zeroAnswer3[1] != Convert.ToByte(x + "9") && zeroAnswer3[2] != Convert.ToByte(x + "9"))
                                {
                                    MarkAnswer(Convert.ToByte(x + "8"));
                                    MarkAnswer(Convert.ToByte((x + 1) + "9"));
                                    MarkAnswer(Convert.ToByte((x - 1) + "9"));
                                }
                            }
                        }
                        else // other
                        {
                            if (baAnswer[Convert.ToByte(x + "" + y)] == 0) // answer grey
                            {
                                if (zeroAnswer[0] != Convert.ToByte(x + "" + y) && zeroAnswer2[0] != Convert.ToByte(x + "" + y) && zeroAnswer2[1] != Convert.ToByte(x + "" + y) && zeroAnswer3[0] != Convert.ToByte(x + "" + y) && zeroAnswer3[1] != Convert.ToByte(x + "" + y) && zeroAnswer3[2] != Convert.ToByte(x + "" + y))
                                {
                                    // Interior cells exclude the cells above, below, left and
                                    // right.
                                    MarkAnswer(Convert.ToByte(x + "" + (y + 1)));
                                    MarkAnswer(Convert.ToByte(x + "" + (y - 1)));
                                    MarkAnswer(Convert.ToByte((x + 1) + "" + y));
                                    MarkAnswer(Convert.ToByte((x - 1) + "" + y));
                                }
                            }

                        }

                    }
                }
            }

        }


    }//***********************************************************************  

    //*********************************************************************** 
    // first mark
    private static void MarkAnswer(int i)
    {
        // Only untried cells (255) become 1, so hits and misses are never overwritten and callers
        // may pass any index without checking it first.
        if (baAnswer[i] == 255) { baAnswer[i] = 1; }
    }//***********************************************************************  

    //*********************************************************************** 
    private static void RecommCoord(int targetCoord)
    {
        // Takes a snapshot of all 100 cells from baAnswer and lists the hit indices in ascending
        // order. The hits are then grouped into ships, to see how many of each size have already
        // been found.
        ACL CLstCoordAnswerRecomm = CreateCLstCoordAnswerRecomm();
        byte[] targetLstCoordAnswerRecomm = CreateBAtargetLstCoordAnswerRecomm(CLstCoordAnswerRecomm);

        // Counters of hit groups with one to four cells, filled by the loop below.
        int numSt1 = 0;
        int numSt2 = 0;
        int numSt3 = 0;
        int numSt4 = 0;
        // calc st
        for (int i = 0; i < targetLstCoordAnswerRecomm.Length; i++)
        {
            // CheckAnswerRecomm consumes entries by setting them to 255, so each hit joins one
            // group, and entries already consumed return -1 and count nowhere. Hits [23, 33, 43,
            // 77] give one group of 3 (23, 33, 43) and one group of 1 (77).
            int num = CheckAnswerRecomm(i, targetLstCoordAnswerRecomm);
            if (num == 1) { numSt1++; }
            else if (num == 2) { numSt2++; }
            else if (num == 3) { numSt3++; }
            else if (num == 4) { numSt4++; }
        }

        // go add
        if ((recommCoordAdd1 != 255) && (targetCoord == -1))
        {
            // After a miss, the next queued neighbour moves up to recommCoord and the queue shifts
            // by one. A single hit can therefore lead to up to four follow-up shots over several
            // turns.
            recommCoord = recommCoordAdd1;
            recommCoordAdd1 = recommCoordAdd2;
            recommCoordAdd2 = recommCoordAdd3;
            recommCoordAdd3 = 255;
            return;
        }



        // After a hit, new neighbours are proposed only while the groups found do not yet include
        // one four, two threes and three twos. Once they do, nothing is recommended.
        if (targetCoord != -1)
        {
            if (numSt4 < 1 || numSt3 < 2 || numSt2 < 3)
            {
                // A step of -10 moves to the previous column (x - 1) and a step of -1 moves to the
                // previous row (y - 1), because the index is x*10+y. A row step is not taken out of
                // row 0 or 9, where it would reach the next column. The first free neighbour
                // becomes the next shot, and up to three more wait in the recommCoordAdd slots.
                if (IsFreeCoordAnswerRecomm((byte)(targetCoord - 10), CLstCoordAnswerRecomm)) // up
                {
                    // (byte) of a negative value wraps around. For targetCoord 3, 3 - 10 becomes
                    // 249, which matches no cell, so on column 0 this branch is never taken.
                    recommCoord = (byte)(targetCoord - 10);

                    if ((targetCoord % 10 != 0) && IsFreeCoordAnswerRecomm((byte)(targetCoord - 1), CLstCoordAnswerRecomm)) // left
                    {
                        recommCoordAdd1 = (byte)(targetCoord - 1);

                        if ((targetCoord % 10 != 9) && IsFreeCoordAnswerRecomm((byte)(targetCoord + 1), CLstCoordAnswerRecomm))
                        {
                            recommCoordAdd2 = (byte)(targetCoord + 1);

                            // +10 needs no guard. From column 9 it gives 100 to 109, which match
                            // no cell.
                            if (IsFreeCoordAnswerRecomm((byte)(targetCoord + 10), CLstCoordAnswerRecomm))
                            {
                                recommCoordAdd3 = (byte)(targetCoord + 10);
                            }
                        }
                        else if (IsFreeCoordAnswerRecomm((byte)(targetCoord + 10), CLstCoordAnswerRecomm))
                        {
                            recommCoordAdd2 = (byte)(targetCoord + 10);
                        }
                    }

                    else if ((targetCoord % 10 != 9) && IsFreeCoordAnswerRecomm((byte)(targetCoord + 1), CLstCoordAnswerRecomm)) // rigth
                    {
                        recommCoordAdd1 = (byte)(targetCoord + 1);

                        if (IsFreeCoordAnswerRecomm((byte)(targetCoord + 10), CLstCoordAnswerRecomm))
                        {
                            recommCoordAdd2 = (byte)(targetCoord + 10);
                        }
                    }

                    else if (IsFreeCoordAnswerRecomm((byte)(targetCoord + 10), CLstCoordAnswerRecomm)) // down
                    {
                        recommCoordAdd1 = (byte)(targetCoord + 10);
                    }

                    // Each branch returns once it has chosen a shot, so only the first free
                    // direction in the order up, left, down, right becomes recommCoord.
                    return;
                }

                else if ((targetCoord % 10 != 0) && IsFreeCoordAnswerRecomm((byte)(targetCoord - 1), CLstCoordAnswerRecomm)) // left
                {
                    // Reached only when the cell at -10 is not free. The right and down neighbours
                    // are queued behind it.
                    recommCoord = (byte)(targetCoord - 1);

                    if ((targetCoord % 10 != 9) && IsFreeCoordAnswerRecomm((byte)(targetCoord + 1), CLstCoordAnswerRecomm))
                    {
                        recommCoordAdd1 = (byte)(targetCoord + 1);

                        if (IsFreeCoordAnswerRecomm((byte)(targetCoord + 10), CLstCoordAnswerRecomm))
                        {
                            recommCoordAdd2 = (byte)(targetCoord + 10);
                        }
                    }
                    else if (IsFreeCoordAnswerRecomm((byte)(targetCoord + 10), CLstCoordAnswerRecomm))
                    {
                        recommCoordAdd1 = (byte)(targetCoord + 10);
                    }

                    return;
                }

                else if (IsFreeCoordAnswerRecomm((byte)(targetCoord + 10), CLstCoordAnswerRecomm)) // down
                {
                    // Reached when neither -10 nor -1 is free. Only +1 can still be queued.
                    recommCoord = (byte)(targetCoord + 10);

                    if ((targetCoord % 10 != 9) && IsFreeCoordAnswerRecomm((byte)(targetCoord + 1), CLstCoordAnswerRecomm))
                    {
                        recommCoordAdd1 = (byte)(targetCoord + 1);
                    }

                    return;
                }
                else if ((targetCoord % 10 != 9) && IsFreeCoordAnswerRecomm((byte)(targetCoord + 1), CLstCoordAnswerRecomm)) // rigth
                {
                    // Last choice. It leaves the queue as it is.
                    recommCoord = (byte)(targetCoord + 1);

                    return;
                }
            }

        }

    }//**************************************************************

    //*********************************************************************** 
    private static ACL CreateCLstCoordAnswerRecomm()
    {
        // Records the value (n), column (k) and row (l) of each index from 0 to 99. Later lookups
        // read this snapshot, taken after OptimizeAnswer ran.
        ACL CLstCoordAnswerRecomm = new ACL();

        for (int i = 0; i < baAnswer.Length; i++)
        {
            string ss = Convert.ToString(i).PadLeft(2, '0');
            int x = Convert.ToInt32(ss.Substring(0, 1));
            int y = Convert.ToInt32(ss.Substring(1, 1));

            CLstCoordAnswerRecomm.C = new ACL
            {
                n = baAnswer[i],
                k = x,
                l = y
            };

        }

        return CLstCoordAnswerRecomm;

    }//***********************************************************************  

    //*********************************************************************** 
    // that t is free ref to lstCoordAnswer
    private static bool IsFreeCoordAnswerRecomm(byte b, ACL CLstCoordAnswerRecomm)
    {
        // A cell is free when its snapshot value is 255, meaning never shot and not excluded. The
        // record is matched by rebuilding "xy" as a byte, so k 4 and l 7 give 47, while a wrapped
        // value such as 249 matches nothing.
        foreach (ACL item in CLstCoordAnswerRecomm.LstC)
        {
            if ((byte)item.n == 255)
            {
                if (b == Convert.ToByte((int)item.k + "" + (int)item.l)) { return true; }
            }
        }

        return false;
    }//***********************************************************************  

    //*********************************************************************** 
    private static byte[] CreateBAtargetLstCoordAnswerRecomm(ACL CLstCoordAnswerRecomm)
    {

        // Collects hit cells (value 0) in index order, so hits at 33 and 23 come out as [23, 33].
        // CheckAnswerRecomm depends on this ascending order, because it only looks for a group's
        // other cells at larger indices.
        List<byte> lstCoord = new List<byte>();
        foreach (ACL item in CLstCoordAnswerRecomm.LstC)
        {
            if ((byte)item.n == 0) { lstCoord.Add(Convert.ToByte(Convert.ToString((int)item.k) + Convert.ToString((int)item.l))); }
        }

        return lstCoord.ToArray();

    }//***********************************************************************  

    //*********************************************************************** 
    // -1 - error, 1 - 1 st,  2 - 2 st,  3- 3 st,  4- 4 st
    private static int CheckAnswerRecomm(int i, byte[] ba)
    {
        // falling out of range
        if (ba[i] == 255) { return -1; }

        // 1 launch
        if (i == ba.Length - 1)
        {
            // The last entry has nothing after it, so it can only form a one-cell group.
            ba[i] = 255;
            return 1;
        }

        // 2 launch
        if (i == ba.Length - 2)
        {
            // 2 checker
            if (IsCoordAnswerRecomm((byte)(ba[i] + 10), ba)) { MarkCoordAnswerRecomm((byte)(ba[i] + 10), ba); ba[i] = 255; return 2; } // down
            else if ((ba[i] % 10 != 9) && IsCoordAnswerRecomm((byte)(ba[i] + 1), ba)) { MarkCoordAnswerRecomm((byte)(ba[i] + 1), ba); ba[i] = 255; return 2; } // single
            else { ba[i] = 255; return 1; }
        }

        // 3 launch
        if (i == ba.Length - 3)
        {
            // How far a group may reach depends on how many entries follow. With two more, at most
            // three cells are possible. Column steps (+10, +20) are tried before row steps (+1,
            // +2), and the % 10 guards keep row steps inside one column: 38 can take 39, but 39
            // cannot take 40.
            if (IsCoordAnswerRecomm((byte)(ba[i] + 10), ba))
            {
                if (IsCoordAnswerRecomm((byte)(ba[i] + 20), ba)) { MarkCoordAnswerRecomm((byte)(ba[i] + 20), ba); MarkCoordAnswerRecomm((byte)(ba[i] + 10), ba); ba[i] = 255; return 3; }
                else { MarkCoordAnswerRecomm((byte)(ba[i] + 10), ba); ba[i] = 255; return 2; }

            }
            else if ((ba[i] % 10 != 9) && IsCoordAnswerRecomm((byte)(ba[i] + 1), ba))
            {
                if ((ba[i] % 10 < 8) && IsCoordAnswerRecomm((byte)(ba[i] + 2), ba)) { MarkCoordAnswerRecomm((byte)(ba[i] + 2), ba); MarkCoordAnswerRecomm((byte)(ba[i] + 1), ba); ba[i] = 255; return 3; }
                else { MarkCoordAnswerRecomm((byte)(ba[i] + 1), ba); ba[i] = 255; return 2; }
            }
            else { ba[i] = 255; return 1; }
        }

        // 4 launch
        {
            // 2 checker
            if (IsCoordAnswerRecomm((byte)(ba[i] + 10), ba))
            {
                // From 23, with 33, 43 and 53 present, all four are consumed and 4 is returned.
                // Without 53 it returns 3, and without 43 it returns 2.
                if (IsCoordAnswerRecomm((byte)(ba[i] + 20), ba))
                {
                    if (IsCoordAnswerRecomm((byte)(ba[i] + 30), ba)) { MarkCoordAnswerRecomm((byte)(ba[i] + 30), ba); MarkCoordAnswerRecomm((byte)(ba[i] + 20), ba); MarkCoordAnswerRecomm((byte)(ba[i] + 10), ba); ba[i] = 255; return 4; }
                    else { MarkCoordAnswerRecomm((byte)(ba[i] + 20), ba); MarkCoordAnswerRecomm((byte)(ba[i] + 10), ba); ba[i] = 255; return 3; }

                }
                else { MarkCoordAnswerRecomm((byte)(ba[i] + 10), ba); ba[i] = 255; return 2; }
            }
            else if ((ba[i] % 10 != 9) && IsCoordAnswerRecomm((byte)(ba[i] + 1), ba))
            {
                if ((ba[i] % 10 < 8) && IsCoordAnswerRecomm((byte)(ba[i] + 2), ba))
                {
                    // % 10 < 7 keeps y+3 within the same column, so 26 can take 27, 28 and 29, but
                    // 27 cannot reach 30.
                    if ((ba[i] % 10 < 7) && IsCoordAnswerRecomm((byte)(ba[i] + 3), ba)) { MarkCoordAnswerRecomm((byte)(ba[i] + 3), ba); MarkCoordAnswerRecomm((byte)(ba[i] + 2), ba); MarkCoordAnswerRecomm((byte)(ba[i] + 1), ba); ba[i] = 255; return 4; }
                    else { MarkCoordAnswerRecomm((byte)(ba[i] + 2), ba); MarkCoordAnswerRecomm((byte)(ba[i] + 1), ba); ba[i] = 255; return 3; }
                }
                else { MarkCoordAnswerRecomm((byte)(ba[i] + 1), ba); ba[i] = 255; return 2; }
            }
            else { ba[i] = 255; return 1; }
        }

    }//***********************************************************************  

    //*********************************************************************** 
    private static bool IsCoordAnswerRecomm(byte b, byte[] ba)
    {
        // Consumed entries hold 255, and no b built from a hit (at most 99 + 30 = 129) can equal
        // 255, so consumed entries never match.
        for (int i = 0; i < ba.Length; i++) { if (b == ba[i]) { return true; } }
        return false;

    }//***********************************************************************  

    //*********************************************************************** 
    // mark first!!!
    private static void MarkCoordAnswerRecomm(byte b, byte[] ba)
    {
        // Consumes only the first entry equal to b. Hit indices are distinct, so one is enough.
        for (int i = 0; i < ba.Length; i++)
        {
            if (b == ba[i])
            {
                ba[i] = 255;
                break;
            }
        }

    }//***********************************************************************  





    //************************************************************* 
    // sun
    private static void SetHeapSun(Vector3 pos)
    {
        // Markers are pooled. t "1" means the marker is on the board, and any other value means it
        // is parked and can be reused. The first free one is moved, and a new one is made only
        // when none is free.
        foreach (ACL item in CHeapSun.LstC)
        {
            if (item.t != "1")
            {
                (item.k as GameObject).transform.position = new Vector3(pos.x, pos.y, pos.z - 1f);
                // Claims the pooled marker, so the next call picks a different one.
                item.t = "1";
                return;
            }
        }

        // iSun only grows, so names such as "sun0" and "sun1" stay unique even after Refr parks
        // every marker.
        string sname = "sun" + iSun;
        iSun++;

        // z is pos.z - 1, one unit nearer the camera at z -10, so the marker draws over the cell
        // it marks.
        CHeapSun.C = new ACL
        {
            text = sname,
            t = "1",
            k = GO.CreateSprite(sname, Res.sun, new Vector3(pos.x, pos.y, pos.z - 1f), new Vector3(1.2f, 1.2f, 1f), false)
        };

    }//***********************************************************************

    //************************************************************* 
    private static void ResetHeapSun()
    {

        // Parks every marker at posHeap and frees it for reuse. No marker is destroyed, so the
        // pool only grows.
        foreach (ACL item in CHeapSun.LstC)
        {
            (item.k as GameObject).transform.position = posHeap;
            item.t = "0";
        }

    }//***********************************************************************



    //************************************************************* 
    // red
    private static void SetHeapRed(Vector3 pos)
    {
        // Same pooling as SetHeapSun, for hit markers with the red image.
        foreach (ACL item in CHeapRed.LstC)
        {
            if (item.t != "1")
            {
                (item.k as GameObject).transform.position = new Vector3(pos.x, pos.y, pos.z - 1f);
                item.t = "1";
                return;
            }
        }

        string sname = "red" + iRed;
        iRed++;

        CHeapRed.C = new ACL
        {
            text = sname,
            t = "1",
            k = GO.CreateSprite(sname, Res.red, new Vector3(pos.x, pos.y, pos.z - 1f), new Vector3(1.2f, 1.2f, 1f), false)
        };

    }//***********************************************************************

    //************************************************************* 
    private static void ResetHeapRed()
    {

        // Parks and frees every hit marker, in the same way as ResetHeapSun.
        foreach (ACL item in CHeapRed.LstC)
        {
            (item.k as GameObject).transform.position = posHeap;
            item.t = "0";
        }

    }//***********************************************************************





    //***********************************************************************  
    // exit
    private static void Escape() { Application.Quit(); }//***********************************************************************  

    //*********************************************************************** 
    // exit
    private static void Quit() { Application.Quit(); }//***********************************************************************  

    //*********************************************************************** 
    // change to index
    private static void Backspace() { Application.OpenURL("https://portal.example/GP/GamePortal/index.html"); }//***********************************************************************  

    //*********************************************************************** 
    // about
    private static void Question()
    { Application.OpenURL("https://portal.example/Pg/Index/PgF-PgFGP_SeaBattleAbout-GP"); }//***********************************************************************  

    //*********************************************************************** 
    // clear 
    private static void Refr()
    {
        // Returns to the placement phase. Battle, fStop and the counter are reset, and both boards
        // turn white with every cell unset.
        battle = false;
        fStop = false;
        count = 0;
        SetCount();
        GO.OFFwin();
        // ClearPanel1 also sets CPanel1.text to null, so Panel2 refuses shots until a new fleet
        // passes the check.
        ClearPanel1();
        ClearPanel2();
        ResetHeapSun();
        ResetHeapRed();
        GO.SetSprite(GO.ColorDarkBlue, lineGO);
        // Forgets all of the computer's shots, so Answer may fire at any cell again.
        ClearAnswer();

        // AI
        recommCoord = 255;
        // Emptying the queue and last_targetCoord keeps the first computer shot of the next game
        // from following a hit of the previous one.
        recommCoordAdd1 = 255;
        recommCoordAdd2 = 255;
        recommCoordAdd3 = 255;
        last_targetCoord = -1;
    }//***********************************************************************  

    //*********************************************************************** 
    private static void Win()
    {
        // Panel2 has already returned before setting stage, so no computer shot follows a win.
        fStop = true;
        GO.ONwin();
    }//***********************************************************************  

    //*********************************************************************** 
    private static void SetCount()
    {
        // For count 7, ss is "07". LstC[1] (the tens digit at x 1.75) shows 0, and LstC[0] (the
        // units digit at 2.00) shows 7.
        string ss = Convert.ToString(count).PadLeft(2, '0');
        GO.SetSprite(LstCif[Convert.ToInt32(ss.Substring(0, 1))], Ccount.LstC[1].k as GameObject);
        GO.SetSprite(LstCif[Convert.ToInt32(ss.Substring(1, 1))], Ccount.LstC[0].k as GameObject);
    }//***********************************************************************  

    //*********************************************************************** 
    private static void CreatePanel1()
    {
        // A null text means no fleet has been checked yet, which keeps Panel2 closed.
        CPanel1.text = null;

        for (int i = 0; i < 10; i++)
        {
            for (int j = 0; j < 10; j++)
            {
                // j is the column and i the row, so the name and the position agree. "P1:37" is
                // column 3, row 7, at (-0.62, 0.83) with z 3, behind all markers.
                Vector3 p = new Vector3(xPanel1 + (d * j), yPanel1 - (d * i), 3f);
                string sname = CPanel1.t + ":" + j + i;

                // The cell record starts with t null, meaning unset. The name in text is what
                // Panel1 and IsCellPanel1 search for.
                CPanel1.C = new ACL
                {
                    text = sname,
                    k = GO.CreateSprite(sname, GO.ColorWhite, p, 41, 41, true)
                };
            }
        }

    }//***********************************************************************  

    //*********************************************************************** 
    private static void ClearPanel1()
    {
        // Unsets every cell and whitens it. The fleet result is cleared as well.
        CPanel1.text = null;
        foreach (ACL item in CPanel1.LstC)
        {
            item.t = null;
            GO.SetSprite(GO.ColorWhite, item.k as GameObject);
        }
    }//***********************************************************************  

    //*********************************************************************** 
    private static void CreatePanel2()
    {
        // Same grid as Panel1, one board lower at yPanel2, with names "P2:xy".
        CPanel2.text = null;

        for (int i = 0; i < 10; i++)
        {
            for (int j = 0; j < 10; j++)
            {
                Vector3 p = new Vector3(xPanel2 + (d * j), yPanel2 - (d * i), 3f);
                string sname = CPanel2.t + ":" + j + i;

                CPanel2.C = new ACL
                {
                    text = sname,
                    k = GO.CreateSprite(sname, GO.ColorWhite, p, 41, 41, true)
                };
            }
        }

    }//***********************************************************************  

    //*********************************************************************** 
    private static void ClearPanel2()
    {
        // Unsets every opponent cell, so all of them can be shot again in the next battle.
        CPanel2.text = null;
        foreach (ACL item in CPanel2.LstC)
        {
            item.t = null;
            GO.SetSprite(GO.ColorWhite, item.k as GameObject);
        }
    }//***********************************************************************  





    //** init camera **
    private static void InitCamera()
    {
        // The camera is looked up by object name. A scene without "Main Camera" makes Start fail
        // here, before anything is created.
        GameObject goCamera = GameObject.Find("Main Camera");

        if (goCamera == null) { throw new Exception("Camera is absent"); }

        // Marks the camera object as static, since its position never changes during play.
        goCamera.isStatic = true;
        // Moves the camera to beginCamera, ten units behind every sprite.
        goCamera.transform.position = beginCamera;

        Camera cameraComponent = goCamera.GetComponent<Camera>();
        // With an orthographic camera, sprites keep the same size whatever their z, so the
        // world-unit layout above maps directly to the screen.
        cameraComponent.orthographic = true;

        // Each frame is cleared to one solid background colour instead of a skybox.
        cameraComponent.clearFlags = CameraClearFlags.SolidColor;
        cameraComponent.backgroundColor = GO.Color_bg;
    }
    //************************************************************* 

}
