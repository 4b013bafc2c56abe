/*
 * Holds one tree node's settings and state: text, size, optional image paths, children, open and
 * selected flags, a click callback and a free payload. Paths start empty and nodes start closed
 * and unselected; the parent HTree sets index.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class HTreeData 
{
    public string name;
    public int nameSize;
    public float width;
    public float height;
    public string bgPath="";
    public string chooseBgPath = "";
   public List<HTreeData> childList;
   public TextAnchor nameTextAnchor = TextAnchor.UpperLeft;
   public int index;
   public bool isOpen = false;
   public bool isChoose = false;
   public Action<HTreeData> ClickCallBack;
   public object data;
   public HTreeData(string name,int nameSize,float width,float height) 
   {
       this.name = name;
       this.nameSize = nameSize;
       this.height = height;
       this.width = width;
   }
}
