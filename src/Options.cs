/*
 * Keeps the control and general settings and stores them in a binary file under the app's
 * persistent data path. Init builds Controls and General with their defaults, then tries to load
 * the file over them. Save writes a top-level version number, then the controls block, then the
 * general block. Each block, and each thumbstick inside Controls, starts with its own version
 * number, which Load checks before reading. Controls and General refuse to save or load until
 * their Init has run. A file that fails to load is deleted, and the defaults stay in place.
 */
using UnityEngine;

public class Options {

    /// <summary>
    /// File version: 2 means a general block follows the controls block. Load accepts versions 1
    /// and 2.
    /// </summary>
    private static int SAVE_VERSION = 2;

    public class Controls
    {
        public class Thumbstick
        {
            private static int SAVE_VERSION = 1;

            private int _id;            // which thumbstick this is
            /// <summary>
            /// One row per steering mode: row 0 absolute and row 1 relative, going by Default.
            /// After Init each row holds four floats. Load rebuilds the rows at whatever lengths
            /// the stream records.
            /// </summary>
            private float[][] _data = new float[2][];

            /// <summary>
            /// No bounds check: a bad index throws. Before Init the rows are null, so this throws
            /// NullReferenceException.
            /// </summary>
            public float GetData( int stearing, int index )
            {
                return _data[ stearing ][ index ];
            }

            public void SetData( int stearing, int index, float val )
            {
                Debug.Log( "Setting " + stearing + " and index " + index + " to value " + val );
                _data[ stearing ][ index ] = val;
            }

            /// <summary>
            /// Allocates fresh zeroed rows, so calling it after Load throws the loaded values away.
            /// </summary>
            public void Init( int id )
            {
                _id = id;

                _data[ 0 ] = new float[ 4 ];
                _data[ 1 ] = new float[ 4 ];
            }

            /// <summary>
            /// Example: id 0 gives row 0 = {1.0, 0, 0.10, 0} and row 1 = {1.2, 0, 0, 0.30}.
            /// </summary>
            public void Defaults( int id )
            {
                Init( id );
                for( int i = 0; i < _data.Length; i++ )
                {
                    Default( i );
                }
            }

            /// <summary>
            /// Fills values only for ids 0 and 1 and steering 0 and 1. Any other value leaves the
            /// row as Init made it, all zeros.
            /// </summary>
            public void Default( int stearing )
            {
                switch ( _id )
                {
                    case 0:
                        // set field of view defaults
                        if ( stearing == 0 )
                        {
                            // absolute
                            _data[ 0 ][ 0 ] = 1.0f;
                            _data[ 0 ][ 1 ] = 0.0f;
                            _data[ 0 ][ 2 ] = 0.10f;
                            _data[ 0 ][ 3 ] = 0.0f;
                        }
                        else if ( stearing == 1 )
                        {
                            // relative
                            _data[ 1 ][ 0 ] = 1.2f;
                            _data[ 1 ][ 1 ] = 0.0f;
                            _data[ 1 ][ 2 ] = 0.0f;
                            _data[ 1 ][ 3 ] = 0.30f;
                        }
                        break;
                    case 1:
                        // set speed defaults
                        if ( stearing == 0 )
                        {
                            // absolute
                            _data[ 0 ][ 0 ] = 1.0f;
                            _data[ 0 ][ 1 ] = 0.1f;
                            _data[ 0 ][ 2 ] = 0.0f;
                            _data[ 0 ][ 3 ] = 0.0f;
                        }
                        else if ( stearing == 1 )
                        {
                            // relative
                            _data[ 1 ][ 0 ] = 0.42f;
                            _data[ 1 ][ 1 ] = 0.496f;
                            _data[ 1 ][ 2 ] = 0.197f;
                            _data[ 1 ][ 3 ] = 0.104f;
                        }
                        break;
                }
            }

            /// <summary>
            /// Layout: version, row count, then each row's length followed by its floats. Two rows
            /// of four come to 4 + 4 + 2 × (4 + 16) = 48 bytes. Any write exception returns false
            /// and may leave part of the block written.
            /// </summary>
            public bool Save(System.IO.BinaryWriter writer)
            {
                try
                {
                    writer.Write( SAVE_VERSION );
                    writer.Write( _data.Length );
                    for ( int i = 0; i < _data.Length; i++ )
                    {
                        writer.Write( _data[ i ].Length );
                        for ( int j = 0; j < _data[ i ].Length; j++ )
                        {
                            writer.Write( _data[ i ][ j ] );
                        }
                    }
                }
                catch
                {
                    return false;
                }

                return true;
            }

            /// <summary>
            /// Reads only the version 1 layout. An unknown version returns false after consuming
            /// just the version int. An exception partway through leaves _data partly replaced,
            /// which Controls.Load then resets through Defaults.
            /// </summary>
            public bool Load(System.IO.BinaryReader reader)
            {
                try
                {
                    switch ( reader.ReadInt32() )
                    {
                        case 1:
                            {
                                _data = new float[ reader.ReadInt32() ][];
                                for ( int i = 0; i < _data.Length; i++ )
                                {
                                    _data[ i ] = new float[ reader.ReadInt32() ];
                                    for ( int j = 0; j < _data[ i ].Length; j++ )
                                        _data[ i ][ j ] = reader.ReadSingle();
                                }
                            }
                            break;
                        default:
                            return false;
                    }
                }
                catch
                {
                    return false;
                }

                return true;
            }
        }

        public bool _initialized = false;

        private static int SAVE_VERSION = 1;

        private int currentStearing = 0;            // current mode we're stearing in

        /// <summary>
        /// Index doubles as the thumbstick id, so thumbstick 0 gets the field-of-view defaults and
        /// thumbstick 1 the speed defaults.
        /// </summary>
        public Thumbstick[] thumbsticks = new Thumbstick[2];


        public int CurrentStrearing
        {
            get { return currentStearing; }
            set { currentStearing = value; }
        }

        /// <summary>
        /// Runs once; later calls do nothing and keep the current values.
        /// </summary>
        public void Init()
        {
            if ( !_initialized )
            {
                for ( int i = 0; i < thumbsticks.Length; i++ )
                {
                    thumbsticks[ i ] = new Thumbstick();
                }

                Defaults();

                _initialized = true;
            }
        }

        /// <summary>
        /// Each thumbstick's Defaults calls its Init, so every row is reallocated before the
        /// defaults are written.
        /// </summary>
        public void Defaults()
        {
            currentStearing = 0;
            for ( int i = 0; i < thumbsticks.Length; i++ )
            {
                thumbsticks[ i ].Defaults( i );
            }

        }

        // Save and Load

        public bool Save(System.IO.BinaryWriter writer)
        {
            // Writes version, then currentStearing, then each thumbstick in order. It stops at the
            // first thumbstick that fails.
            if ( !_initialized )
                return false;

            try
            {
                writer.Write( SAVE_VERSION );
                writer.Write( currentStearing );
                for ( int i = 0; i < thumbsticks.Length; i++ )
                {
                    if ( !thumbsticks[ i ].Save( writer ) )
                        return false;
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// An unknown version, a failed thumbstick or an exception resets all controls to defaults.
        /// A failed load therefore never leaves a mix of loaded and default values.
        /// </summary>
        public bool Load(System.IO.BinaryReader reader)
        {
            if ( !_initialized )
                return false;

            try
            {
                // Version 1 layout: steering int, then one Thumbstick block per entry in
                // thumbsticks.
                switch ( reader.ReadInt32() )
                {
                    case 1:
			        {
				        currentStearing = reader.ReadInt32();
				        for( int i = 0; i < thumbsticks.Length; i++ )
				        {
					        if ( !thumbsticks[i].Load( reader ) )
					        {
						        Defaults();
						        return false;
					        }
				        }
			        }
                    break;
                default:
                    Defaults();
                    return false;
                }
            }
            catch
            {
                Defaults();
                return false;
            }

            return true;
        }
    }

    public class General
    {
        public bool _initialized = false;

        private static int SAVE_VERSION = 1;

        private bool _vibrate = true;
        private bool _showIntro = true;

        public bool Vibrate
        {
            get { return _vibrate; }
            set { _vibrate = value; }
        }

        public bool ShowIntro
        {
            get { return _showIntro; }
            set { _showIntro = value; }
        }

        public void Init()
        {
            if ( !_initialized )
            {
                Defaults();

                _initialized = true;
            }
        }

        public void Defaults()
        {
            _vibrate = true;
            _showIntro = true;
        }

        // Save and Load
        public bool Save(System.IO.BinaryWriter writer)
        {
            // Layout: version int, then two booleans of one byte each from BinaryWriter.
            if ( !_initialized )
                return false;

            try
            {
                writer.Write( SAVE_VERSION );
                writer.Write( _vibrate );
                writer.Write( _showIntro );
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Any failure resets both flags to defaults before returning false.
        /// </summary>
        public bool Load(System.IO.BinaryReader reader)
        {
            if ( !_initialized )
                return false;

            try
            {
                switch ( reader.ReadInt32() )
                {
                    case 1:
			        {
				        _vibrate = reader.ReadBoolean();
                        _showIntro = reader.ReadBoolean();
			        }
                    break;
                default:
                    Defaults();
                    return false;
                }
            }
            catch
            {
                Defaults();
                return false;
            }

            return true;
        }
    }

    private bool _initialized = false;

    /// <summary>
    /// Set only in Init. Save and Load check _initialized, so they never open the empty name.
    /// </summary>
    private string saveFileName = string.Empty;

    public Controls controls;
    public General general;

    public void Init()
    {
        if ( !_initialized )
        {
	        // _initialized has to be true before Load, because Load returns false without it. When
	        // the file is missing or bad, the defaults from the two Init calls stay.
	        saveFileName = Application.persistentDataPath + "/options.bin";

            controls = new Controls();
            controls.Init();

            general = new General();
            general.Init();

            _initialized = true;

	        Load();
        }
    }

	public bool Save()
	{
        if ( !_initialized )
            return false;

		// Opening the stream is outside the try, so an IO exception from delete or open reaches
		// the caller instead of returning false.
		if( System.IO.File.Exists (saveFileName) )
		{
			System.IO.File.Delete (saveFileName);
		}
		
		using System.IO.FileStream writer = new System.IO.FileStream (saveFileName, System.IO.FileMode.Create);

		// Closing this writer also closes the underlying stream. The using disposes it as well.
		System.IO.BinaryWriter binaryWriter = new System.IO.BinaryWriter (writer);
		
		bool saved = false;
        try
        {
		    binaryWriter.Write( SAVE_VERSION );
		    // The general block is written only if the controls block succeeded. On failure the
		    // file ends early, and the next Load fails and deletes it.
		    saved = controls.Save( binaryWriter );

            if( saved )
		        saved = general.Save( binaryWriter );

            binaryWriter.Close();
        }
        catch
        {
            return false;
        }
		
		return saved;
	}

	public bool Load()
	{
        if ( !_initialized )
            return false;

		if ( !System.IO.File.Exists (saveFileName) )
		{
			return false;
		}

		try
		{
			using System.IO.FileStream reader = new System.IO.FileStream (saveFileName, System.IO.FileMode.Open);
			System.IO.BinaryReader binaryReader = new System.IO.BinaryReader (reader);
			
			bool loaded = false;
			// Selects the layout from the top-level version written by Save.
			switch( binaryReader.ReadInt32() )
			{
			    // Version 1 files hold no general block, so general falls back to defaults while
			    // loaded reflects only the controls.
			    case 1: // initial
				    loaded = controls.Load( binaryReader );
                    general.Defaults();
				    break;
                case 2: // added show intro movie
                    loaded = controls.Load( binaryReader );

				    if( loaded )
					    loaded = general.Load( binaryReader );
				    break;
			    // loaded stays false, so the file is deleted below.
			    default:
				    Debug.LogError( "Load failed" );
                    break;
			}

	        binaryReader.Close();

	        // Only reached when no exception was thrown; an exception skips the delete. After the
	        // delete, the next Init keeps the defaults and the next Save writes a new file.
	        if ( !loaded )
	        {
                // couldn't load so delete it
		        System.IO.File.Delete (saveFileName);
	        }

		    return loaded;
		}
		catch
		{
			// The file is kept here. Controls or General has already reset itself to defaults if
			// its own Load caught the error.
			Debug.LogError( "Load failed" );
            return false;
		}
	}
}
