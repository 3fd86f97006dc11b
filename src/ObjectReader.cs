/*
 * Turns the rows of an open IDataReader into table objects for one TableInfo. The constructor
 * matches each reader column to a field index once, and every read then copies the mapped column
 * values into a new or a reused object. Close closes both the reader and the connection the reader
 * came from.
 */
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
        /// <summary>
        /// Field index for each reader column; a negative entry marks a column that has no matching
        /// field and is skipped.
        /// </summary>
        private int[] columnMap;

        #region Constructor

        internal ObjectReader( ConnectionProviderBase connection, ObjectManager objectManager, TableInfo tableInfo, IDataReader dataReader, bool useAlias )
        {
            this.connection = connection;
            this.objectManager = objectManager;
            this.tableInfo = tableInfo;
            this.dataReader = dataReader;
            this.useAlias = useAlias;
            current = null;
            MapColumns();
        }

        internal ObjectReader( ConnectionProviderBase connection, ObjectManager objectManager, TableInfo tableInfo, IDataReader dataReader )
            : this( connection, objectManager, tableInfo, dataReader, false )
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
                // Without useAlias, reader names are matched against the fields' column names;
                // with useAlias they are matched against the field names.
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
                // When an object is reused, its lazy-load fields are cleared first, so that a
                // value from the previous row does not survive when the reader has no column for
                // it.
                int valueCount = dataObject.GetDataObject().GetFieldValues().Count;
                for ( int index = 0; index < valueCount; ++index )
                {
                    if ( dataObject.GetDataObject().GetTableInfo().GetFields().GetIndex( index ).GetIsLazyLoad() )
                    {
                        dataObject.GetDataObject().GetFieldValues().GetIndex( index ).LoadValue( null );
                    }
                }
            }
            int fieldCount = dataReader.FieldCount;
            for ( int column = 0; column < fieldCount; ++column )
            {
                if ( columnMap[ column ] >= 0 )
                {
                    DataField dataField = dataObject.GetDataObject().GetFieldValues().GetIndex( columnMap[ column ] );
                    dataField.LoadValue( dataReader[ column ] );
                    // Each loaded value is accepted at once, so it does not count as a pending
                    // change.
                    dataField.AcceptValue();
                }
            }
            // The whole object is marked unchanged only when no single field is being fetched.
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
            // Moves past a row without building an object, so Current stays null until the next
            // materialising read.
            current = null;
            return dataReader.Read();
        }

        internal override bool ReadNext( IDataObject dataObject, FieldInfoBase getField )
        {
            if ( Advance() )
            {
                current = DoRead( dataObject, getField );
                return true;
            }
            return false;
        }

        #endregion Methods
    }
}
