/*
 * Serializable holders where AdsObject wraps a list of jsonObject entries, each having four string
 * properties.
 */
using System;
using System.Collections.Generic;

 [Serializable]
 public class jsonObject {

     public string packageName { get; set; }

     public string gamelink { get; set; }

     public string downloadlink { get; set; }

     public string md5 { get; set; }
 }

 [Serializable]
 public class AdsObject {

     public List<jsonObject> Advert { get; set; }
 }
