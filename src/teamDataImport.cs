/*
 * Reads team definitions from a comma-separated text asset and saves each column to PlayerPrefs as
 * a string array. Start splits the text into rows and copies a fixed, inclusive range of rows into
 * arrays assigned in the inspector. It then writes each array under a key with the same name,
 * together with the team count.
 */
using UnityEngine;

public class teamDataImport : MonoBehaviour
{
    public TextAsset teamTextAsset;

    /// <summary>
    /// Each array must hold at least stopIndex - startIndex + 1 entries, which is 15 with the
    /// defaults of 2 and 16.
    /// </summary>
    public string[] teamNames;
    public string[] jersey_r, jersey_g, jersey_b, pants_r, pants_g, pants_b, receiveSkill, passAccSkill, passPowSkill, passIQSkill, passDefenseSkill, defLineSkill, offLineSkill, tackleSkill, rushingSkill, kickingSkill, runToPassRatio;
    public int startIndex = 2;
    public int stopIndex = 16;

    public void Start()
    {
        // The team count comes from the inclusive row range. With the defaults it is 16 - 2 + 1 =
        // 15.
        PlayerPrefs.SetInt("totalTeams", (stopIndex - startIndex) + 1);

        // read in the csv:
        int counter = 0;
        
        // Rows are split on newlines only, and the values stay raw strings with no parsing or
        // trimming.
        string[] data = teamTextAsset.text.Split(new char[] { '\n' });
        
        foreach (string row in data)
        {
            // Rows are counted from 0, and rows outside startIndex to stopIndex are skipped.
            if(counter >= startIndex && counter <= stopIndex)
            {
                // Each imported row needs at least 20 fields, and columns 1 and 5 are not read.
                // The row at startIndex goes to array index 0, so row 2 fills index 0.
                string[] dataRow = row.Split(new char[] { ',' });
                
                teamNames[counter - startIndex] = dataRow[0];
                jersey_r[counter - startIndex] = dataRow[2];
                jersey_g[counter - startIndex] = dataRow[3];
                jersey_b[counter - startIndex] = dataRow[4];
                pants_r[counter - startIndex] = dataRow[6];
                pants_g[counter - startIndex] = dataRow[7];
                pants_b[counter - startIndex] = dataRow[8];
                receiveSkill[counter - startIndex] = dataRow[9];
                passAccSkill[counter - startIndex] = dataRow[10];
                passPowSkill[counter - startIndex] = dataRow[11];
                passIQSkill[counter - startIndex] = dataRow[12];
                passDefenseSkill[counter - startIndex] = dataRow[13];
                defLineSkill[counter - startIndex] = dataRow[14];
                offLineSkill[counter - startIndex] = dataRow[15];
                tackleSkill[counter - startIndex] = dataRow[16];
                rushingSkill[counter - startIndex] = dataRow[17];
                kickingSkill[counter - startIndex] = dataRow[18];
                runToPassRatio[counter - startIndex] = dataRow[19];
            }
            counter = counter + 1;
        }

        // The arrays are saved only after the loop, so every array is filled before any key is
        // written.
        PlayerPrefsX.SetStringArray("teamNames", teamNames);
        PlayerPrefsX.SetStringArray("jersey_r", jersey_r);
        PlayerPrefsX.SetStringArray("jersey_g", jersey_g);
        PlayerPrefsX.SetStringArray("jersey_b", jersey_b);
        PlayerPrefsX.SetStringArray("pants_r", pants_r);
        PlayerPrefsX.SetStringArray("pants_g", pants_g);
        PlayerPrefsX.SetStringArray("pants_b", pants_b);
        PlayerPrefsX.SetStringArray("receiveSkill", receiveSkill);
        PlayerPrefsX.SetStringArray("passAccSkill", passAccSkill);
        PlayerPrefsX.SetStringArray("passPowSkill", passPowSkill);
        PlayerPrefsX.SetStringArray("passIQSkill", passIQSkill);
        PlayerPrefsX.SetStringArray("passDefenseSkill", passDefenseSkill);
        PlayerPrefsX.SetStringArray("defLineSkill", defLineSkill);
        PlayerPrefsX.SetStringArray("offLineSkill", offLineSkill);
        PlayerPrefsX.SetStringArray("tackleSkill", tackleSkill);
        PlayerPrefsX.SetStringArray("rushingSkill", rushingSkill);
        PlayerPrefsX.SetStringArray("kickingSkill", kickingSkill);
        PlayerPrefsX.SetStringArray("runToPassRatio", runToPassRatio);
    }
}
