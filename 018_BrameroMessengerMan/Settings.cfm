# Ustawienia Bramero.Messenger (clsConfig): SQL Server (tu: stand-in z stubs/SqlServer na 127.0.0.1)
Debug=1
SQLServerName=127.0.0.1,14330
SQLDatabase=Bramero
SQLUsername=sa
SQLPassword=sa
