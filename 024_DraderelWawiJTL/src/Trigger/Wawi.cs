/*
 * Holds the T-SQL script that installs an AFTER UPDATE trigger on dbo.tShop, kept as a public
 * static string for other code to run against the database. The script creates the trigger only
 * when no object named draderel_trShop exists yet, so running it more than once leaves the first
 * version in place.
 */
namespace Draderel.Wawi.JTL.Trigger
{
    public static class Wawi
    {
        #region database trigger (Draderel.Common.Database.Unicorn)
        
        /// <summary>
        /// The trigger walks the DELETED rows with a cursor and acts only on shops whose old
        /// cAPIKey was 'draderel' and whose nTyp is 3. For each such row it rereads the current
        /// values and sets cAPIKey, cServerWeb and cPasswortWeb back to 'draderel' and nGesperrt
        /// back to 1. If the old cBenutzerWeb contained CHANGE and the new one does not, it
        /// restores the old user. Quotes are doubled because the body sits inside an EXEC string
        /// literal.
        /// </summary>
        public static string trShop = @"
IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_trShop')
EXEC('
	CREATE TRIGGER dbo.draderel_trShop
    ON dbo.tShop
    AFTER UPDATE
    AS 
	SET NOCOUNT ON;
	SET ANSI_NULLS ON;
	SET ANSI_NULL_DFLT_ON ON;
	SET ANSI_PADDING ON;
	SET CONCAT_NULL_YIELDS_NULL ON;
	SET XACT_ABORT OFF;
	BEGIN 

		IF((SELECT COUNT(1) FROM DELETED) = 0)
		BEGIN
			RETURN;
		END;

		DECLARE @kShop INT
    	DECLARE @cAPIKeyOld AS VARCHAR(64)
		DECLARE @cAPIKeyNew AS VARCHAR(64)
		DECLARE @cServerWebNew AS VARCHAR(255)
		DECLARE @cBenutzerWebOld AS VARCHAR(32)		
		DECLARE @cBenutzerWebNew AS VARCHAR(32)
		DECLARE @cPasswortWebNew AS VARCHAR(255)
		DECLARE @nGesperrtNew AS TINYINT
		DECLARE @nTyp TINYINT

		DECLARE shopRow CURSOR READ_ONLY FAST_FORWARD FOR SELECT DELETED.kShop, DELETED.cAPIKey, DELETED.cBenutzerWeb, DELETED.nTyp FROM DELETED
    	OPEN shopRow
    						
    		FETCH NEXT FROM shopRow INTO @kShop, @cAPIKeyOld, @cBenutzerWebOld, @nTyp
    		WHILE (@@FETCH_STATUS = 0) 						
    			BEGIN
                    IF(@cAPIKeyOld = ''draderel'' AND @nTyp = 3)
					BEGIN
						
						SELECT @cAPIKeyNew = dbo.tShop.cAPIKey, 
							   @cServerWebNew = dbo.tShop.cServerWeb,
							   @cBenutzerWebNew = dbo.tShop.cBenutzerWeb,
							   @cPasswortWebNew = dbo.tShop.cPasswortWeb,
							   @nGesperrtNew = dbo.tShop.nGesperrt
						FROM dbo.tShop WHERE dbo.tShop.kShop = @kShop 

						IF(@cAPIKeyNew != ''draderel'')
						BEGIN
							UPDATE dbo.tShop SET dbo.tShop.cAPIKey = ''draderel'' WHERE dbo.tShop.kShop = @kShop;
						END

						IF(@cServerWebNew != ''draderel'')
						BEGIN
							UPDATE dbo.tShop SET dbo.tShop.cServerWeb = ''draderel'' WHERE dbo.tShop.kShop = @kShop;
						END

						IF(@cBenutzerWebOld LIKE ''%CHANGE%'' AND @cBenutzerWebNew NOT LIKE ''%CHANGE%'')
						BEGIN
							UPDATE dbo.tShop SET dbo.tShop.cBenutzerWeb = @cBenutzerWebOld WHERE dbo.tShop.kShop = @kShop;
						END

						IF(@cPasswortWebNew != ''draderel'')
						BEGIN
							UPDATE dbo.tShop SET dbo.tShop.cPasswortWeb = ''draderel'' WHERE dbo.tShop.kShop = @kShop;
						END

						IF(@nGesperrtNew != 1)
						BEGIN
							UPDATE dbo.tShop SET dbo.tShop.nGesperrt = 1 WHERE dbo.tShop.kShop = @kShop;
						END

					END                             		
					FETCH NEXT FROM shopRow INTO @kShop, @cAPIKeyOld, @cBenutzerWebOld, @nTyp      
    			END 				
    	CLOSE shopRow
        DEALLOCATE shopRow
				
	END
')";


        #endregion
    }
}
