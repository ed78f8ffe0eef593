/*
 * A lazily created singleton, not tied to any scene, holding two name-keyed string tables read
 * through XmlManager: puzzle solutions and popup texts. LoadData clears and refills both tables.
 * Any value containing Random is replaced by a generated code whose format depends on the scene
 * current at load time. Puzzle.Connect reads solutions through GetSolution, so LoadData has to run
 * first in each scene.
 */
using System.Collections.Generic;
using UnityEngine;

public class PuzzleDataBase
{
    // singleton
    private static PuzzleDataBase _instance;
    public static PuzzleDataBase instance
    {
        get
        {
            // The instance lives in a static field, so the tables persist across scene loads until
            // LoadData refills them.
            if (_instance == null)
            {
                _instance = new PuzzleDataBase();
            }

            return _instance;
        }
    }

    private Dictionary<string, string> puzzleData_dic = new Dictionary<string, string>();
    private Dictionary<string, string> popupData_dic = new Dictionary<string, string>();

    public bool IsExistPuzzleData(string name)
    {
        return puzzleData_dic.ContainsKey(name);
    }
    public bool IsExistPopupData(string name)
    {
        return popupData_dic.ContainsKey(name);
    }

    public string GetSolution(string name)
    {
        // Throws KeyNotFoundException for a name that was not loaded; IsExistPuzzleData can be
        // checked first.
        return puzzleData_dic[name];
    }

    public string GetPopupData(string name)
    {
        return popupData_dic[name];
    }

    // 데이터를 로드 시킨다. 
    public void LoadData()
    {
        // Clearing first lets LoadData run again without Add throwing on names that are already
        // present.
        puzzleData_dic.Clear();
        popupData_dic.Clear();
        // 문제와 정답 데이터를 읽어온다
        for (int i = 0, count = XmlManager.instance.GetPuzzleDataCount("Puzzle"); i < count; i++)
        {
            string name = XmlManager.instance.LoadPuzzleDataByIndex("Puzzle", i, "Name");
            string solution = XmlManager.instance.LoadPuzzleDataByIndex("Puzzle", i, "Solution");

            // Random 이 포함되어 있을 경우
            if (solution.Contains("Random"))
            {
                // Random is replaced by an empty string, and each case below builds a new code
                // from it.
                solution = string.Empty;
                switch (LoadingSceneManager.GetCurrentSceneName())
                {
                    // 5 스테이지는 별도의 읽는 방식
                    case "Stage_05":
                        // Three random removals from seven values leave four digits in list order.
                        // Example: removing 2, 6 and 9 gives 1347.
                        List<int> numbers = new List<int>() { 1, 2, 3, 4, 6, 7, 9 };
                        for (int j = 0; j < (7 - 4); ++j)
                        {
                            numbers.Remove(numbers[Random.Range(0, numbers.Count)]);
                        }

                        for (int j = 0; j < numbers.Count; ++j)
                        {
                            solution += numbers[j];
                        }
                        break;

                    case "Stage_07":
                        // Four digits, each 0 to 7, because Random.Range with int arguments
                        // excludes its upper bound.
                        while (solution.Length != 4)
                        {
                            solution += Random.Range(0, 8);
                        }
                        break;

                    case "Stage_09":
                        if (name.Equals("SmallLocker"))
                        {
                            // Three two-digit values from 00 to 19, separated by commas, for
                            // example 07,13,02.
                            for (int j = 0; j < 3; ++j)
                            {
                                if (j > 0)
                                    solution += ",";

                                solution += Random.Range(0, 20).ToString("00");
                            }
                        }
                        else
                        {
                            solution = GetRandomSolution();
                        }
                        break;
                        
                    case "Stage_10":
                        if (name.Equals("Frame"))
                        {
                            // A permutation of 0 to 3 with each digit used once, for example 2031.
                            List<int> frameNumbers = new List<int>() { 0, 1, 2, 3 };
                            for (int j = 0; j < 4; j++)
                            {
                                int rand = Random.Range(0, frameNumbers.Count);
                                solution += frameNumbers[rand];

                                frameNumbers.RemoveAt(rand);
                            }
                        }
                        if (name.Equals("Lights"))
                        {
                            for (int j = 0; j < 4; ++j)
                            {
                                solution += Random.Range(0, 10);
                            }
                        }
                        if (name.Equals("ElectricBox"))
                        {
                            // ElectricBox copies the Lights code, so Lights must appear earlier in
                            // the puzzle data; otherwise GetSolution throws.
                            solution = GetSolution("Lights");
                        }
                        break;

                    case "Stage_11":
                        if (name.Equals("LockerLock"))
                        {
                            // Always yields four characters. A first digit of 0 is followed by a
                            // digit d from 1 to 9 and then 15 + 5d, or 00 when d is 9; for example
                            // d = 3 gives 0330. A first digit of 1 yields 1005, 1110 or 1215.
                            int tmpRand = Random.Range(0, 2);
                            solution += tmpRand;

                            if (tmpRand == 0)
                            {
                                int tmpRand2 = Random.Range(1, 10);
                                solution += tmpRand2;

                                if (tmpRand2 < 9)
                                    solution += (15 + 5 * tmpRand2);
                                else
                                    solution += "00";
                            }
                            else
                            {
                                int tmpRand2 = Random.Range(0, 3);
                                solution += tmpRand2;

                                if (tmpRand2 == 0)
                                    solution += "05";
                                else if (tmpRand2 == 1)
                                    solution += "10";
                                else if (tmpRand2 == 2)
                                    solution += "15";
                            }
                        }
                        else if (name.Equals("PianoPuzzle"))
                        {
                            // Five digits, each 1 to 7.
                            solution += Random.Range(1, 8);
                            solution += Random.Range(1, 8);
                            solution += Random.Range(1, 8);
                            solution += Random.Range(1, 8);
                            solution += Random.Range(1, 8);
                        }
                        else if (name.Equals("OrgolPuzzle"))
                        {
                            // Five digits, each 0 to 6.
                            solution += Random.Range(0, 7);
                            solution += Random.Range(0, 7);
                            solution += Random.Range(0, 7);
                            solution += Random.Range(0, 7);
                            solution += Random.Range(0, 7);
                        }
                        break;
                    case "Stage_13":
                        if (name.Equals("TrashBox"))
                        {
                            // Four digits, each 1 to 9; the code is also written to the Unity
                            // console.
                            solution += Random.Range(1, 10);
                            solution += Random.Range(1, 10);
                            solution += Random.Range(1, 10);
                            solution += Random.Range(1, 10);
                            Debug.Log(solution);
                        }
                        break;

                    default:
                        // Scenes without their own case get a four-digit code from
                        // GetRandomSolution.
                        solution = GetRandomSolution();
                        break;
                }
            }

            // Add throws ArgumentException on a repeated name, so names must be unique within each
            // table.
            puzzleData_dic.Add(name, solution);
        }

        //팝업 데이터 등록 
        for (int i = 0, count = XmlManager.instance.GetPuzzleDataCount("Popup"); i < count; i++)
        {
            string name = XmlManager.instance.LoadPuzzleDataByIndex("Popup", i, "Name");
            // Popup text comes from the column named after the current language setting; a value
            // containing Random becomes a four-digit code instead.
            string solution = XmlManager.instance.LoadPuzzleDataByIndex("Popup", i, UserData.language.ToString());

            if (solution.Contains("Random"))
            {
                popupData_dic.Add(name, GetRandomSolution());
            }
            else
            {
                popupData_dic.Add(name, solution);
            }
        }
    }

    private string GetRandomSolution()
    {
        // D4 pads with zeros, so 42 becomes 0042, and the range gives codes from 0000 to 9999.
        return Random.Range(0, 10000).ToString("D4");
    }
}
