/*
 * Plain serializable data holders with no logic. GameListObject carries an int code and an adverts
 * object of type jsonObject_1. jsonObject_1 holds two lists, icon and open, of the same entry type
 * jsonObject_2. Each entry carries its id, rank, names, links and an updateTime of type
 * jsonObject_3, whose int parts sit beside a long time.
 */
using System;
using System.Collections.Generic;

 [Serializable]
 public class jsonObject_3 {

     public int date { get; set; }

     public int day { get; set; }

     public int hours { get; set; }

     public int minutes { get; set; }

     public int month { get; set; }

     public int nanos { get; set; }

     public int seconds { get; set; }

     public long time { get; set; }

     public int timezoneOffset { get; set; }

     public int year { get; set; }
 }

 [Serializable]
 public class jsonObject_2 {

     public int id { get; set; }

     public int rank { get; set; }

     public string platform { get; set; }

     public int isOpen { get; set; }

     public string extfield { get; set; }

     public string packagename { get; set; }

     public jsonObject_3 updateTime { get; set; }

     public string package { get; set; }

     public string iconUrl { get; set; }

     public string gamename { get; set; }

     public int appId { get; set; }

     public string jumpUrl { get; set; }

     public string extfidle { get; set; }
 }

 [Serializable]
 public class jsonObject_1 {

     /// <summary>
     /// Both icon and open use jsonObject_2, so entries in either list carry identical fields.
     /// </summary>
     public List<jsonObject_2> icon { get; set; }

     public List<jsonObject_2> open { get; set; }
 }

 [Serializable]
 public class GameListObject {

     public int code { get; set; }

     public jsonObject_1 adverts { get; set; }
 }
