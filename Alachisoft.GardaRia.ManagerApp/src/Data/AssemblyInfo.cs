using System;
using System.Collections;
using System.Collections.Generic;

using KEY = System.String;
using VALUE = System.String;
using Alachisoft.GardaRia.JNIBridge.Net.JavaWrappers;

namespace Alachisoft.GardaRia.ManagerApp.Data
{
    /// <summary>
    /// Summary description for AssemblyInfo.
    /// </summary>
    class AssemblyInfo
    {
        private string _assemblyName;
        private Hashtable _types = new Hashtable();
        private PortableTypesInfo _portableTypesInfo = null;
        private string _portableKey = "";

        public AssemblyInfo(string assemblyName)
        {
            if (assemblyName == null)
                throw new ArgumentException("Assembly name can not be null");
            _assemblyName = assemblyName;
        }

        public string Name
        {
            get
            {
                string[] name = _assemblyName.Split(new char[] { ',' });
                string assemblyName = null;
                if (name != null && name.Length > 0) assemblyName = name[0];
                return assemblyName;

            }
        }

        public string FullName
        {
            get { return _assemblyName; }
        }

        public ICollection Types
        {
            get { return _types.Values; }
        }

        public string[] TypeNames
        {
            get
            {
                string[] typeNames = null;
                if (_types != null && _types.Count > 0)
                {
                    typeNames = new string[_types.Count];
                    _types.Keys.CopyTo(typeNames, 0);
                }
                return typeNames;
            }
		}

        public Type GetType(string name)
        {
            if (_types.Contains(name))
            {
                return ((TypeInfo)_types[name]).ActualType;
            }
        return null;
        }

        public TypeInfo GetTypeInfo(string name)
        {
            if (_types.Contains(name))
            {
                return (TypeInfo)_types[name];
            }
            return null;
        }

        public bool ContainsType(string name)
        {
            if (_types.Contains(name))
            {
                return true;
            }
            return false;
        }

        public void AddType(TypeInfo type)
        {
            if (_types != null && !_types.Contains(type.TypeName))
            {
                _types.Add(type.TypeName, type);
            }
        }

        public void RemoveType(TypeInfo type)
        {
            if (_types != null && _types.Contains(type.TypeName))
            {
                _types.Remove(type.TypeName);
            }
        }
		
		public void RemoveType(string typeFullName)
        {
            if(typeFullName!=null)
            {
                _types.Remove(typeFullName.Replace("+", "."));
            }
        }

        public void Clear()
        {
            if (_types != null)
            {
                _types.Clear();
            }
        }        
    }

    class TypeInfo
    {
        private Type _type;
        private string _typeName;
        private short _typeHandle;
        private Alachisoft.GardaRia.Common.Util.LanguageContext _languageContext;

        private Hashtable _selectedAttributes = new Hashtable();

        public TypeInfo(Type type)
        {
            if (type == null)
                throw new ArgumentException("Type can not be null");
            _type = type;
            _typeName = type.FullName.Replace("+", ".");
        }

        public TypeInfo(string typeFullName)
        {            
            _typeName = typeFullName.Replace("+",".");
        }

        public string[] SelectedAttributes
        {
            get
            {
                string[] attributes = null;
                if (_selectedAttributes != null && _selectedAttributes.Count > 0)
                {
                    attributes = new string[_selectedAttributes.Count];
                    _selectedAttributes.Keys.CopyTo(attributes, 0);
                }
                return attributes;

            }
        }

        public Hashtable SelectedAttributes_WithTypes
        {
            get
            {
    
                return _selectedAttributes;

            }
        }
        public string GetAttributeType(string attrib)
        {
            if (_selectedAttributes != null)
            {
                return (string)_selectedAttributes[attrib];
            }
            return null;
        }

        public short TypHandle
        {
            get { return _typeHandle; }
            set { _typeHandle = value; }
        }

        /// <summary>
        /// Adds the attribute.
        /// </summary>
        /// <param name="attrib">The attrib.</param>
        /// <param name="attribType">Type of the attrib.</param>
        /// <returns></returns>
        public bool AddPublicAttribute(string attrib,string attribType)
        {
            if (_selectedAttributes != null && !_selectedAttributes.Contains(attrib))
            {
                _selectedAttributes.Add(attrib,attribType);
               return true; 
            }
            return false;
        }

        public void RemovePublicAttribute(string attrib)
        {
            if (_selectedAttributes != null && _selectedAttributes.Contains(attrib))
                _selectedAttributes.Remove(attrib);
            return; 
        }

        public string TypeName
        {
            get { return _typeName; }
        }

        public Type ActualType
        {
            get { return _type; }
        }

        public Alachisoft.GardaRia.Common.Util.LanguageContext LanguageContext
        {
            get { return _languageContext; }
            set { _languageContext = value; }
        }
    }

    class PortableTypesInfo
    {
		TypeInfo dotNetTypeInfo = null;
        AssemblyInfo dotNetAssemblyInfo = null;
		string javaClassName; // user defined java class name
        List<JFields> javaClassFields;
        string javaAssemblyName;

        public AssemblyInfo DotNetAssemblyInfo
        {
            get
            {
                if (dotNetAssemblyInfo == null) return null;
                else return dotNetAssemblyInfo;
            }
            set { dotNetAssemblyInfo = value; }
        }

        public TypeInfo DotNetTypeInfo
        {
            get {
                if (dotNetTypeInfo == null) return null;
                else return dotNetTypeInfo; }
            set { dotNetTypeInfo = value; }
        }

        public string JavaClassName
        {
            get { return javaClassName; }
            set { javaClassName = value; }
        }

        public List<JFields> JavaClassFields
        {
            get
            {
                if (javaClassFields == null) return null;
                else return javaClassFields;
            }
            set { if (value != null)
                    javaClassFields = value; }
        }

        public string JavaAssemblyName
        {
            get { return javaAssemblyName; }
            set { javaAssemblyName = value; }
        }

    }

}
