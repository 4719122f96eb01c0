/*
 * Loads "Invitel" entries from an XML system file into a four-slot array on a singleton, placing
 * each entry by its id attribute from 1 to 4. Every attribute string is passed through
 * DESC_.EncryptStaticData when stored and turned back into an int by
 * Tools.getDecryptNumIntDefaultMin when read. loadData has to run before the slots are read, and
 * any slot that no entry ever filled stays null.
 */
using System;
using UnityEngine;
using System.Xml;

public class InvitelDataManage :TSingleton<InvitelDataManage>
{
    /// <summary>
    /// One slot per id, at index id - 1; a later entry with the same id replaces the earlier one.
    /// </summary>
    public InvitelData[] m_InvitelData = new InvitelData[4];

    public InvitelDataManage()
    {

    }

    public void loadData(string fileName)
    {
        XmlDocument doc = FileManage.GetSystemFile(fileName);
         XmlElement rootElement = doc.DocumentElement;
        // GetElementsByTagName matches "Invitel" elements at any depth below the root, not only
        // its direct children.
        XmlNodeList childNodeList= rootElement.GetElementsByTagName("Invitel");
     
        foreach (XmlNode childNode in childNodeList)
        {
            // Each entry has its own try, so an entry that throws (for example, a non-numeric id)
            // is logged and skipped while the rest still load.
            try
            {
                XmlElement childElement = (XmlElement)childNode;
                int id = int.Parse(childElement.GetAttribute("id"));
                // Ids outside 1..4 would index past the array, so they are dropped: id 4 lands in
                // slot 3, and id 5 is ignored.
                if (id<1 || id>4)
                {
                    continue;
                }
                InvitelData data = new InvitelData();
                data.m_id = id;
                data.setGetNum(childElement.GetAttribute("getnum"));
                data.setMoney(childElement.GetAttribute("money"));
                data.setCoin(childElement.GetAttribute("coin"));
                data.setBomb(childElement.GetAttribute("bomb"));
                data.setBullt(childElement.GetAttribute("bullt"));
                data.setTime(childElement.GetAttribute("time"));
                data.setTarget(childElement.GetAttribute("target"));
                data.setEnergy(childElement.GetAttribute("energy"));
                data.setGiveGun(childElement.GetAttribute("giveGun"));
                data.setGunType(childElement.GetAttribute("gunType"));
                data.setGunId(childElement.GetAttribute("gunId"));

                // The slot is assigned only after every setter has succeeded, so an entry that
                // throws midway leaves whatever the slot held before.
                m_InvitelData[id - 1] = data;
            }
            catch (Exception e)
            {
                Debug.Log(e.ToString());
            }
        }
    }
}


public class InvitelData
{
    public int m_id;
    /// <summary>
    /// These fields keep the output of EncryptStaticData, not the raw attribute text; each getter
    /// converts its field back to an int.
    /// </summary>
    string m_GetNum;
    string m_money;
    string m_coin;
    string m_bomb;
    string m_bullt;
    string m_time;
    string m_target;
    string m_energy;
    string m_giveGun;
    string m_gunType;
    string m_gunId;
    public InvitelData()
    {
    }
    public void setGetNum(string getNum)
    {
        m_GetNum = DESC_.EncryptStaticData(getNum);
    }
    public int getGetNum()
    {
        return Tools.getDecryptNumIntDefaultMin(m_GetNum);
    }

    public void setMoney(string money)
    {
        m_money = DESC_.EncryptStaticData(money);
    }
    public int getMoney()
    {
        return Tools.getDecryptNumIntDefaultMin(m_money);
    }

    public void setCoin(string coin)
    {
        m_coin = DESC_.EncryptStaticData(coin);
    }
    public int getCoin()
    {
        return Tools.getDecryptNumIntDefaultMin(m_coin);
    }
    public void setBomb(string bomb)
    {
        m_bomb = DESC_.EncryptStaticData(bomb);
    }
    public int getBomb()
    {
        return Tools.getDecryptNumIntDefaultMin(m_bomb);
    }
    public void setBullt(string bullt)
    {
        m_bullt = DESC_.EncryptStaticData(bullt);
    }
    public int getBullt()
    {
        return Tools.getDecryptNumIntDefaultMin(m_bullt);
    }
    public void setTime(string time)
    {
        m_time = DESC_.EncryptStaticData(time);
    }
    public int getTime()
    {
        return Tools.getDecryptNumIntDefaultMin(m_time);
    }
    public void setTarget(string target)
    {
        m_target = DESC_.EncryptStaticData(target);
    }
    public int getTarget()
    {
        return Tools.getDecryptNumIntDefaultMin(m_target);
    }
    public void setEnergy(string energy)
    {
        m_energy = DESC_.EncryptStaticData(energy);
    }
    public int getEnergy()
    {
        return Tools.getDecryptNumIntDefaultMin(m_energy);
    }
    public void setGiveGun(string giveGun)
    {
        m_giveGun = DESC_.EncryptStaticData(giveGun);
    }

    public bool getGiveGun()
    {
        // Only a converted value of exactly 1 gives true; 0, 2 or any fallback value gives false.
        int flag= Tools.getDecryptNumIntDefaultMin(m_giveGun);
        if (flag==1)
        {
            return true;
        }
        return false;
    }
    public void setGunType(string gunType)
    {
        m_gunType = DESC_.EncryptStaticData(gunType);
    }
    public int getGunType()
    {
        return Tools.getDecryptNumIntDefaultMin(m_gunType);
    }
    public void setGunId(string gunId)
    {
        m_gunId = DESC_.EncryptStaticData(gunId);
    }
    public int getGunId()
    {
        return Tools.getDecryptNumIntDefaultMin(m_gunId);
    }

   
   
}
