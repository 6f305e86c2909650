/*
 * Tracks two kinds of relation between decor objects: numbered stacks that group them, and pair
 * lines that carry a compatibility value from PartyData. A stack gets the lowest free id and is
 * dropped once its last object is removed. Lines are kept once per unordered pair, and
 * CalcEfficiency sets an object's Efficiency to the mean value of the lines that touch it.
 * Destruct drops both kinds, while ClearStack drops only stacks and RemoveAll only lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.SceneObjects;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using UnityEngine;

public class DecorRelationController
{
    private List<StackData> _stackList = new List<StackData>();
    private List<LineData> _lineList = new List<LineData>();

    /// <summary>
    /// Returns the smallest positive id not in use, so ids freed by removed stacks are reused: with
    /// stacks 1, 2 and 4 the next id is 3.
    /// </summary>
    private int GetNextID()
    {
        int id = 1;
        while (_stackList.Exists(e => e.id == id))
        {
            id++;
        }
        return id;
    }

    /// <summary>
    /// Создаёт новый пак декора.
    /// </summary>
    /// <param name="obj">Первый объект пака.</param>
    /// <returns></returns>
    public StackData AddNewStack(UObjDecor obj)
    {
        StackData stack = new StackData(GetNextID());
        stack.AddObject(obj);
        _stackList.Add(stack);
        return stack;
    }

    /// <summary>
    /// Получает пак по его ID
    /// </summary>
    /// <param name="id">id пака, который получить.</param>
    /// <returns></returns>
    public StackData GetStackWithID(int id)
    {
        return _stackList.Find(e => e.id == id);
    }

    /// <summary>
    /// Добавляет объект в пак с его id.
    /// </summary>
    /// <param name="obj">Добавляемый объект</param>
    /// <param name="stackID">id пака, куда добавить объект.</param>
    public void AddObjectToStack(UObjDecor obj, int stackID)
    {
        // stackID must belong to an existing stack, since the lookup result is used without a null
        // check.
        StackData stack = GetStackWithID(stackID);
        stack.AddObject(obj);
    }

    /// <summary>
    /// Удаляет объект из пака, ели объекта больше нет в паке - удаляет пак.
    /// </summary>
    /// <param name="obj">удаляемый объект</param>
    public void RemoveObjectFromAllStack(UObjDecor obj)
    {
        // Iterates a copy because empty stacks are removed from _stackList inside the loop.
        _stackList.ToList().ForEach(e =>
        {
            e.RemoveObject(obj);
            if (e.GetCountObject() <= 0)
            {
                _stackList.Remove(e);
            }
        });
    }

    /// <summary>
    /// Удаляет объект из пака, ели объекта больше нет в паке - удаляет пак.
    /// </summary>
    /// <param name="obj">удаляемый объект</param>
    /// <param name="stackID">id пака из которого удалить объект.</param>
    public void RemoveObjectFromStack(UObjDecor obj, int stackID)
    {
        // Same precondition as AddObjectToStack: the id must name an existing stack.
        StackData stack = GetStackWithID(stackID);
        stack.RemoveObject(obj);
        if (stack.GetCountObject() <= 0)
        {
            _stackList.Remove(stack);
        }
    }

    /// <summary>
    /// Очистка данных.
    /// </summary>
    public void ClearStack()
    {
        // Drops stacks without calling their Destruct, and leaves every line in place.
        _stackList.Clear();
    }

    public void AddLine(UObjDecor obj1, UObjDecor obj2)
    {
        LineData data = new LineData(obj1, obj2);
        // LineData.Equals ignores order, so AddLine(a, b) after AddLine(b, a) adds nothing.
        if (!_lineList.Exists(e => e.Equals(data)))
        {
            _lineList.Add(data);
        }
    }

    public void CalcEfficiency(UObjDecor uobj)
    {
        int linesCount = 0;
        float valueResult = 0;
        foreach (LineData data in _lineList)
        {
            if (data.ConstrainObj(uobj))
            {
                linesCount++;
                valueResult += data.value;
            }
        }
        // Averages the values of the lines touching uobj: lines of 0.5 and 1.5 give 1.0. With no
        // lines, Efficiency defaults to 1.
        if (linesCount > 0)
        {
            uobj.Efficiency = valueResult / linesCount;
        }
        else
        {
            uobj.Efficiency = 1;
        }
    }

    public void RemoveAll(UObjDecor uobj)
    {
        // Removes lines only; the object's stack membership is untouched.
        _lineList.RemoveAll(e => e.ConstrainObj(uobj));
    }

    public void Destruct()
    {
        _stackList.ForEach(e => e.Destruct());
        _stackList.Clear();
        _lineList.Clear();
    }
    
    public class StackData
    {
        public int id;
        private List<UObjDecor> _decorList = new List<UObjDecor>();
        
        public StackData(int id)
        {
            this.id = id;
        }

        public void AddObject(UObjDecor obj)
        {
            // Ignores duplicates, so an object appears at most once per stack, though it can sit
            // in several stacks.
            if (!_decorList.Contains(obj))
            {
                _decorList.Add(obj);
            }
        }

        public void RemoveObject(UObjDecor obj)
        {
            _decorList.Remove(obj);
        }

        public int GetCountObject()
        {
            return _decorList.Count;
        }

        public List<UObjDecor> GetDecorList()
        {
            // Returns the live list, so changes made by the caller alter the stack.
            return _decorList;
        }

        public void Destruct()
        {
            id = 0;
            _decorList.Clear();
        }
    }

    public class LineData
    {
        public UObjDecor obj1;
        public UObjDecor obj2;
        public float value;
        
        public LineData(UObjDecor obj1, UObjDecor obj2)
        {
            // For a null or self pair both ends stay null and value stays 0.
            if (obj1 == null || obj2 == null || obj1 == obj2)
            {
                return;
            }
            
            this.obj1 = obj1;
            this.obj2 = obj2;
            this.value = PartyData.GetCompatibilityDecor((int)obj1.GetDecorBehType(), (int)obj2.GetDecorBehType());
        }

        /// <summary>
        /// An overload rather than an override of object.Equals, so it applies only where it is
        /// called by name, as in AddLine's Exists.
        /// </summary>
        public bool Equals(LineData data)
        {
            if ((obj1 == data.obj1 && obj2 == data.obj2) || obj1 == data.obj2 && obj2 == data.obj1)
            {
                return true;
            }
            return false;
        }

        public bool ConstrainObj(UObjDecor uobj)
        {
            if (obj1 == uobj || obj2 == uobj)
            {
                return true;
            }
            return false;
        }
    }
}
