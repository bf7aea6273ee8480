/*
 * Holds a long id and a name; the empty constructor leaves them 0 and null.
 */
using UnityEngine;

//左侧树形菜单项Bean对象
public class TreeViewBean
{
    public long id;
    public string name;
    public TreeViewBean() { }

    public TreeViewBean(long id, string name)
    {
        this.id = id;
        this.name = name;
    }
}
