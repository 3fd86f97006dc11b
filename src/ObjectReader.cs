using System;
using System.Data;

namespace Galdezo.NObject
{
    public partial class ObjectReader : ObjectReaderBase
    {
        private ConnectionProviderBase connection;
        private ObjectManager objectManager;
        private TableInfo tableInfo;
        private IDataReader dataReader;
        private bool useAlias;
        private IDataObject current;
        private int[] columnMap;

        #region Constructor

        internal ObjectReader( ConnectionProviderBase A_0, ObjectManager A_1, TableInfo A_2, IDataReader A_3, bool A_4 )
        {
            connection = A_0;
            objectManager = A_1;
            tableInfo = A_2;
            dataReader = A_3;
            useAlias = A_4;
            current = null;
            MapColumns();
        }

        internal ObjectReader( ConnectionProviderBase A_0, ObjectManager A_1, TableInfo A_2, IDataReader A_3 )
            : this( A_0, A_1, A_2, A_3, false )
        {
        }

        #endregion Constructor

        #region Methods

        protected internal override IDataObject getCurrent()
        {
            return current;
        }

        protected internal override bool getIsClosed()
        {
            return dataReader.IsClosed;
        }

        private void MapColumns()
        {
            columnMap = new int[ dataReader.FieldCount ];
            for ( int index = 0; index < dataReader.FieldCount; ++index )
            {
                string name = dataReader.GetName( index );
                columnMap[ index ] = !useAlias ? tableInfo.GetFields().IndexOfColumn( name ) : tableInfo.GetFields().IndexOf( name );
            }
        }

        protected internal override IDataObject DoRead( IDataObject dataObject, FieldInfoBase getField )
        {
            if ( dataObject == null )
            {
                dataObject = objectManager.CreateTableObject( tableInfo );
            }
            else
            {
                int num1 = dataObject.GetDataObject().GetFieldValues().Count;
                for ( int index = 0; index < num1; ++index )
                {
                    if ( dataObject.GetDataObject().GetTableInfo().GetFields().GetIndex( index ).GetIsLazyLoad() )
                    {
                        dataObject.GetDataObject().GetFieldValues().GetIndex( index ).LoadValue( null );
                    }
                }
            }
            int fieldCount = dataReader.FieldCount;
            for ( int index1 = 0; index1 < fieldCount; ++index1 )
            {
                if ( columnMap[ index1 ] >= 0 )
                {
                    DataField dataField = dataObject.GetDataObject().GetFieldValues().GetIndex( columnMap[ index1 ] );
                    object obj = dataReader[ index1 ];
                    dataField.LoadValue( obj );
                    dataField.AcceptValue();
                }
            }
            if ( getField == null )
            {
                dataObject.GetDataObject().AcceptChanges();
            }
            return dataObject;
        }

        public override void Close()
        {
            dataReader.Close();
            connection.CloseConnection();
        }

        internal override bool ReadNext()
        {
            current = null;
            return dataReader.Read();
        }

        internal override bool ReadNext( IDataObject A_0, FieldInfoBase A_1 )
        {
            if ( Advance() )
            {
                current = DoRead( A_0, A_1 );
                return true;
            }
            return false;
        }

        #endregion Methods
    }
}
